/*
 * Acts as a general menu button that pulses its scale and reports taps through BroadcastMessage. A
 * tap comes from Return, keypad Enter, Space or an OnTap call. It plays a select sound when
 * AudioUI exists, then sends ButtonTappedWithParameter with parameterString, or ButtonTapped when
 * that string is empty. The message goes to the parent object if one is set, otherwise to the
 * scene root. The button can optionally destroy itself after the tap. The setters change its text,
 * scale, facing and screen-corner placement after creation.
 */
using UnityEngine;

public class ButtonGeneric : MonoBehaviour {

    public bool isStatic;

    public string parameterString;

    //Should check for enter/return, etc.
    bool allowKeypress;

    bool destroyOnTap;

    float baseX;
    float baseY;

    GameObject parentObject;

    /// <summary>
    /// The base scale is taken only once, here. Update rescales from these values every frame while
    /// the button is not static, so a direct change to localScale is overwritten; MultiplyBaseScale
    /// changes the base instead.
    /// </summary>
    void Awake()
    {
        baseX = this.transform.localScale.x;
        baseY = this.transform.localScale.y;

        allowKeypress = true;
    }

    public void DestroyOnTap()
    {
        destroyOnTap = true;
    }

    public void DisableKeyPress()
    {
        allowKeypress = false;
    }

    public void SetParentObject(GameObject parentObject)
    {
        this.parentObject = parentObject;
    }

    public void SetText(string text)
    {
        this.transform.Find("Button Text").GetComponent<TextMesh>().text = "<color=white>" + text + "</color>";
        this.transform.Find("Button Shadow").GetComponent<TextMesh>().text = "<color=#3c3625>" + text + "</color>";
    }

    public void SetParameter(string parameter)
    {
        parameterString = parameter;
    }

    public void MultiplyBaseScale(float scalar)
    {
        baseX *= scalar;
        baseY *= scalar;
    }

    // Update is called once per frame
    void Update () {
        // Every instance that still allows keys taps itself on the same key press, whatever button
        // the player is looking at.
        if (allowKeypress)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space))
            {
                OnTap();
            }
        }

        if(!isStatic)
        {
            // The phase advances by 1.5π per second, so one cycle takes about 1.33 s. Sine and
            // cosine keep x and y a quarter cycle apart. Each factor runs from 0 to 1, so the
            // scale stays between 0.9 and 1.0 of the base. For example, at t = 0, xChange is 0.5
            // and yChange is 1, giving 0.95 × baseX and 1.0 × baseY.
            float xChange = 0.5f + Mathf.Sin(Time.timeSinceLevelLoad * Mathf.PI * 1.50f) * 0.50f;
            float yChange = 0.5f + Mathf.Cos(Time.timeSinceLevelLoad * Mathf.PI * 1.50f) * 0.50f;

            float oldWeight = 0.9f;
            float newWeight = 0.1f;

            float newX = baseX * oldWeight + baseX * newWeight * xChange;
            float newY = baseY * oldWeight + baseY * newWeight * yChange;

            this.transform.localScale = new Vector3(newX, newY, 1.0f);
        }
    }

    public void OnTap()
    {
        if(AudioUI.Instance)
        {
            AudioUI.Instance.Play(AudioEffectName.Select);
        }

        // BroadcastMessage runs the receivers at once. This means the handlers finish before any
        // Destroy below.
        if(parentObject == null)
        {
            if(parameterString != string.Empty)
            {
                transform.root.gameObject.BroadcastMessage("ButtonTappedWithParameter", parameterString, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                transform.root.gameObject.BroadcastMessage("ButtonTapped", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if (parameterString != string.Empty)
            {
                parentObject.BroadcastMessage("ButtonTappedWithParameter", parameterString, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                parentObject.BroadcastMessage("ButtonTapped", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Destroy removes the object at the end of the frame, after this tap's messages have been
        // handled.
        if(destroyOnTap)
        {
            Destroy(this.gameObject);
        }
    }

    public void SetStatic(bool newValue)
    {
        isStatic = newValue;
    }

    public void FlipDirection()
    {
        // The negative u scale mirrors the button texture horizontally.
        this.renderer.material.mainTextureScale = new Vector2(-1.0f, 1.0f);

        this.transform.Find("Button Shadow").GetComponent<TextMesh>().alignment = TextAlignment.Right;
        this.transform.Find("Button Shadow").GetComponent<TextMesh>().anchor = TextAnchor.MiddleRight;
        // The text is shifted by 1.4 times the button's world x. At x = 2 this is 2.8 units to the
        // right; a negative x shifts it left.
        this.transform.Find("Button Shadow").transform.Translate(Vector3.right * this.transform.position.x * 1.4f, Space.World);

        this.transform.Find("Button Text").GetComponent<TextMesh>().alignment = TextAlignment.Right;
        this.transform.Find("Button Text").GetComponent<TextMesh>().anchor = TextAnchor.MiddleRight;
        this.transform.Find("Button Text").transform.Translate(Vector3.right * this.transform.position.x * 1.4f, Space.World);
    }

    /// <summary>
    /// The button is placed so its near edge sits inside the screen corner. The horizontal inset is
    /// 0.8 × its scale x and the vertical inset is 1.0 × its scale y. z is kept as it is.
    /// </summary>
    public void SetAnchor(TextAnchor anchor)
    {
        float x = 0.0f;
        float y = 0.0f;
        float z = this.transform.position.z;

        switch (anchor)
        {
            case TextAnchor.LowerLeft:
                x = CodeHelp.Instance.ScreenEdgeLeft();
                x = x + this.transform.localScale.x * 0.80f;
                y = CodeHelp.Instance.ScreenEdgeBottom();
                y = y + this.transform.localScale.y * 1.0f;
                break;
            case TextAnchor.LowerRight:
                x = CodeHelp.Instance.ScreenEdgeRight();
                x = x - this.transform.localScale.x * 0.80f;
                y = CodeHelp.Instance.ScreenEdgeBottom();
                y = y + this.transform.localScale.y * 1.0f;
                break;
            // Any other anchor logs a message and leaves x and y at 0. The button is then moved to
            // that point, keeping its z.
            default:
                Debug.Log(anchor.ToString() + " is not supported at this time");
                break;
        }

        this.transform.position = new Vector3(x, y, z);
    }
}
