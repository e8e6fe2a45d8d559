// Stand-in for the game engine: colour gradient, with no keys: it evaluates to white.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        public Color Evaluate(float time) { return Color.white; }
    }
}
