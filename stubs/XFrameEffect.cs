// Stand-in for the XFrame accelerator package (namespace XFrameEffect), which cannot be had here.
// Declarations with the fields this project's scripts set; no downsampling is done.
using UnityEngine;

namespace XFrameEffect
{
    public enum XFRAME_DOWNSAMPLING_METHOD { AdaptativeDownsampling }

    public class XFrameManager : MonoBehaviour
    {
        public XFRAME_DOWNSAMPLING_METHOD method = XFRAME_DOWNSAMPLING_METHOD.AdaptativeDownsampling;
        public int targetFPS = 30;
        public float downsampling = 1f, staticCameraDownsampling = 1f;
        public bool manageShadows, reducePixelLights;
        public int antialias = 1;
    }
}
