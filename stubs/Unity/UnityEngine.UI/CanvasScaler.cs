// Stand-in for uGUI's CanvasScaler: holds its reference resolution and match value; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
