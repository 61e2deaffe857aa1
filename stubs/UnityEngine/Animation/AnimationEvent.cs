// Stand-in for Unity's AnimationEvent: a function name called by SendMessage when a playing clip passes its time.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }

        public AnimationEvent()
        {
            functionName = "";
        }

        internal AnimationEvent Copy()
        {
            return new AnimationEvent { time = time, functionName = functionName };
        }
    }
}
