// Stand-in for the DOTween tweening package: a sequence of tweens laid out on one timeline.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        float lastAppendStart;

        public Sequence Append(Tween t)
        {
            lastAppendStart = LoopDuration();
            return Add(t, lastAppendStart);
        }

        public Sequence Join(Tween t)
        {
            return Add(t, lastAppendStart);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            return Add(t, atPosition);
        }

        Sequence Add(Tween t, float at)
        {
            t.nested = true;
            t.sequenceStart = at;
            items.Add(t);
            return this;
        }

        internal override float LoopDuration()
        {
            float end = 0f;
            foreach (Tween t in items)
            {
                end = Math.Max(end, t.sequenceStart + t.Duration());
            }
            return end;
        }

        internal override void Startup()
        {
        }

        internal override bool TargetLost()
        {
            return items.Any(t => t.TargetLost());
        }

        // Applied so that the tween that last wrote a value in forward play wins: tweens not yet
        // reached go back to their start, then finished ones in the order they ended, then the
        // running ones in the order they started.
        internal override void Apply(float time)
        {
            foreach (Tween t in items.Where(t => t.sequenceStart > time && t.Started).OrderByDescending(t => t.sequenceStart))
            {
                t.Goto(0f);
            }
            foreach (Tween t in items.Where(t => End(t) < time).OrderBy(End))
            {
                GotoEnd(t);
            }
            foreach (Tween t in items.Where(t => t.sequenceStart <= time && time <= End(t)).OrderBy(t => t.sequenceStart))
            {
                if (time >= End(t))
                {
                    GotoEnd(t);
                }
                else
                {
                    t.Goto(time - t.sequenceStart);
                }
            }
        }

        static float End(Tween t)
        {
            return t.sequenceStart + t.Duration();
        }

        static void GotoEnd(Tween t)
        {
            t.Goto(t.Duration());
            if (!t.completed)
            {
                t.completed = true;
                t.Complete();
            }
        }
    }
}
