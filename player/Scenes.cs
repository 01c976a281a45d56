// The scenes the game loads: each family of scenes has one builder, which creates what that
// scene's scripts look up and nothing more. Builders are found by their type.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    /// <summary>Builds the objects of the scenes it names; the engine wakes them once all are made.</summary>
    public abstract class SceneBuilder
    {
        public abstract bool Builds(string scene);
        public abstract void Build(string scene);
    }

    public static class Scenes
    {
        private static readonly List<SceneBuilder> builders = typeof(Scenes).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(SceneBuilder)) && !t.IsAbstract)
            .Select(t => (SceneBuilder)Activator.CreateInstance(t)).ToList();

        public static void Build(string scene)
        {
            SceneBuilder builder = builders.FirstOrDefault(b => b.Builds(scene));
            if (builder == null) Engine.Output.WriteLine("The player has no scene named " + scene);
            else builder.Build(scene);
        }
    }

    /// <summary>Parts that scenes are made of. No art: renderers and materials are blank.</summary>
    public static class Make
    {
        /// <summary>A live object of the scene.</summary>
        public static GameObject Object(string name, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A prefab held by a field: never live itself, copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            return Engine.Prefab(name);
        }

        public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A blank mesh and renderer, for what the code fades, colours or measures.</summary>
        public static GameObject Visual(GameObject go)
        {
            if (go.GetComponent<MeshFilter>() == null) go.AddComponent<MeshFilter>();
            if (go.GetComponent<Renderer>() == null) go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>A blank visual with a collider, so that a user can tap it.</summary>
        public static GameObject Tappable(GameObject go, float size = 1)
        {
            Visual(go);
            go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
            return go;
        }

        public static TextMesh Text(GameObject go, string text = "")
        {
            Visual(go);
            TextMesh mesh = go.AddComponent<TextMesh>();
            mesh.text = text;
            return mesh;
        }

        public static Material Material(string name)
        {
            return new Material { name = name };
        }

        public static Texture2D Texture(string name)
        {
            return new Texture2D { name = name };
        }

        public static Texture2D[] Textures(string name, int count)
        {
            return Enumerable.Range(0, count).Select(i => Texture(name + i)).ToArray();
        }

        public static Camera Camera(string name, string tag, bool orthographic)
        {
            GameObject go = Object(name);
            go.tag = tag;
            Camera camera = go.AddComponent<Camera>();
            camera.orthographic = orthographic;
            return camera;
        }

        /// <summary>The orthographic camera of the 800x600 menu layout, one unit a pixel.</summary>
        public static GameObject MenuCamera()
        {
            Camera camera = Camera("MenuCamera", "Untagged", true);
            camera.transform.position = new Vector3(400, 300, -100);
            camera.gameObject.AddComponent<MenuCamera>();
            return camera.gameObject;
        }

        /// <summary>The pointer's look, with an icon for every CursorType.</summary>
        public static GameObject CursorControl()
        {
            GameObject go = Object("CursorControl");
            var cursor = go.AddComponent<CursorControl>();
            cursor.cursorIcon = Textures("Cursor", Enum.GetValues(typeof(CursorType)).Length);
            cursor.cursorDebugTarget = Texture("CursorTarget");
            return go;
        }
    }
}
