// Small stand-in replacement for the 2DxFX sprite shader components, written from the project's
// callers: plain components holding their settings; nothing is drawn.
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
    public float _OutLineSpread;
    public Color _ColorX;
}

public class _2dxFX_Color : MonoBehaviour
{
}
