// Stand-in for the Unity engine: Quaternion, a rotation (Euler order Z, then X, then Y).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Rotations use Unity's Euler order, Z then X then Y, in both directions. Euler builds
    /// qy*qx*qz from half-angle sines and cosines, and eulerAngles reads pitch, yaw and roll back
    /// from the entries of the matrix Ry*Rx*Rz, wrapping each into 0 up to 360. LookRotation, Slerp
    /// and Lerp all finish with Normalized, which gives identity when the result is near zero.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Degrees in 0..360: x pitch, y yaw, z roll, as in Unity.
        public Vector3 eulerAngles => ToEuler(this);

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
            => new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
            float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
            float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
            float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n <= 0f) return new Quaternion(-q.x, -q.y, -q.z, q.w);
            float inv = 1f / n;
            return new Quaternion(-q.x * inv, -q.y * inv, -q.z * inv, q.w * inv);
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * (Math.PI / 180.0) * 0.5;
            double hy = y * (Math.PI / 180.0) * 0.5;
            double hz = z * (Math.PI / 180.0) * 0.5;
            double sx = Math.Sin(hx), cx = Math.Cos(hx);
            double sy = Math.Sin(hy), cy = Math.Cos(hy);
            double sz = Math.Sin(hz), cz = Math.Cos(hz);
            // qy * qx * qz: roll about Z first, then pitch about X, then yaw about Y.
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f.sqrMagnitude == 0f) return identity;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f)
            {
                // forward parallel to up: the shortest turn from +Z to forward.
                float d = f.z;
                if (d < -0.999999f) return new Quaternion(0f, 1f, 0f, 0f);
                Vector3 c = Vector3.Cross(Vector3.forward, f);
                return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
            }
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
        {
            t = Mathf.Clamp01(t);
            double cos = (double)from.x * to.x + (double)from.y * to.y + (double)from.z * to.z + (double)from.w * to.w;
            double sign = 1.0;
            if (cos < 0.0)
            {
                cos = -cos;
                sign = -1.0;
            }
            double a, b;
            if (cos > 0.9999)
            {
                a = 1.0 - t;
                b = t;
            }
            else
            {
                double theta = Math.Acos(cos);
                double sin = Math.Sin(theta);
                a = Math.Sin((1.0 - t) * theta) / sin;
                b = Math.Sin(t * theta) / sin;
            }
            b *= sign;
            return Normalized(new Quaternion(
                (float)(a * from.x + b * to.x),
                (float)(a * from.y + b * to.y),
                (float)(a * from.z + b * to.z),
                (float)(a * from.w + b * to.w)));
        }

        public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
            float a = 1f - t;
            float b = dot < 0f ? -t : t;
            return Normalized(new Quaternion(
                a * from.x + b * to.x,
                a * from.y + b * to.y,
                a * from.z + b * to.z,
                a * from.w + b * to.w));
        }

        private static Quaternion Normalized(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-6f) return identity;
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        // Rotation whose matrix has columns right, up, forward.
        private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            double m00 = r.x, m01 = u.x, m02 = f.x;
            double m10 = r.y, m11 = u.y, m12 = f.y;
            double m20 = r.z, m21 = u.z, m22 = f.z;
            double trace = m00 + m11 + m22;
            double qx, qy, qz, qw;
            if (trace > 0.0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2.0;
                qw = 0.25 * s;
                qx = (m21 - m12) / s;
                qy = (m02 - m20) / s;
                qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s;
                qx = 0.25 * s;
                qy = (m01 + m10) / s;
                qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s;
                qx = (m01 + m10) / s;
                qy = 0.25 * s;
                qz = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s;
                qx = (m02 + m20) / s;
                qy = (m12 + m21) / s;
                qz = 0.25 * s;
            }
            return Normalized(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }

        private static Vector3 ToEuler(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double n = x * x + y * y + z * z + w * w;
            if (n <= 0.0) return Vector3.zero;
            double s = 2.0 / n;
            // Matrix entries of R = Ry * Rx * Rz.
            double m00 = 1.0 - s * (y * y + z * z);
            double m02 = s * (x * z + w * y);
            double m10 = s * (x * y + w * z);
            double m11 = 1.0 - s * (x * x + z * z);
            double m12 = s * (y * z - w * x);
            double m20 = s * (x * z - w * y);
            double m22 = 1.0 - s * (x * x + y * y);

            double sinPitch = -m12;
            double pitch, yaw, roll;
            if (sinPitch >= 0.999999)
            {
                pitch = Math.PI / 2.0;
                yaw = Math.Atan2(-m20, m00);
                roll = 0.0;
            }
            else if (sinPitch <= -0.999999)
            {
                pitch = -Math.PI / 2.0;
                yaw = Math.Atan2(-m20, m00);
                roll = 0.0;
            }
            else
            {
                pitch = Math.Asin(sinPitch);
                yaw = Math.Atan2(m02, m22);
                roll = Math.Atan2(m10, m11);
            }
            return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
        }

        private static float Wrap(double radians)
        {
            float deg = (float)(radians * (180.0 / Math.PI));
            deg %= 360f;
            if (deg < 0f) deg += 360f;
            if (deg >= 360f) deg -= 360f;
            if (deg == 0f) deg = 0f;
            return deg;
        }
    }
}
