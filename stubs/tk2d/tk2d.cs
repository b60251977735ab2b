// Stand-in for the 2D Toolkit plug-in: plain components; a sprite keeps its tint, nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour { public Color color = Color.white; }

public class tk2dSpriteAnimator : MonoBehaviour { }
