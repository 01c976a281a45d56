// Stand-in for the Unity engine: Bounds, an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center
        {
            get => m_Center;
            set => m_Center = value;
        }

        public Vector3 size
        {
            get => m_Extents * 2f;
            set => m_Extents = value * 0.5f;
        }

        public Vector3 extents
        {
            get => m_Extents;
            set => m_Extents = value;
        }

        public Vector3 min
        {
            get => m_Center - m_Extents;
            set => SetMinMax(value, max);
        }

        public Vector3 max
        {
            get => m_Center + m_Extents;
            set => SetMinMax(min, value);
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 aMin = min, aMax = max, bMin = bounds.min, bMax = bounds.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x
                && aMin.y <= bMax.y && aMax.y >= bMin.y
                && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        public void Encapsulate(Bounds bounds)
        {
            Vector3 aMin = min, aMax = max, bMin = bounds.min, bMax = bounds.max;
            SetMinMax(
                new Vector3(Mathf.Min(aMin.x, bMin.x), Mathf.Min(aMin.y, bMin.y), Mathf.Min(aMin.z, bMin.z)),
                new Vector3(Mathf.Max(aMax.x, bMax.x), Mathf.Max(aMax.y, bMax.y), Mathf.Max(aMax.z, bMax.z)));
        }

        private void SetMinMax(Vector3 newMin, Vector3 newMax)
        {
            m_Extents = (newMax - newMin) * 0.5f;
            m_Center = newMin + m_Extents;
        }
    }
}
