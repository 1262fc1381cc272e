// Stand-in for Unity's standard-assets image effects (UnityStandardAssets.ImageEffects). Plain
// camera components that can be switched on and off; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour { }
    public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
    public class Tonemapping : MonoBehaviour { }
    public class Antialiasing : MonoBehaviour { }
}
