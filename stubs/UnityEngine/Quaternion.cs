// Stand-in for the Unity engine.
namespace UnityEngine
{
    // No rotation maths here: a rotation is kept as its Euler angles.
    public struct Quaternion
    {
        internal Vector3 mEuler;

        internal Quaternion(Vector3 euler)
        {
            mEuler = euler;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(Vector3.zero); }
        }
    }
}
