/*
 * One float array per bet kind, as public fields that Unity's serializer reads; each array is null
 * until filled.
 */
using System;

namespace Game7
{
    [Serializable]
    public class PayoutData
    {
        public float[] straight;
        public float[] redblack;
        public float[] smallbig;
        public float[] evenodd;
        public float[] dozen;
        public float[] head;
        public float[] evenoddbig;
        public float[] evenoddsmall;
    }
}
