/*
 * Stand-in for the pixel-art rotation asset, which draws its sprite turned by Angle degrees. There is
 * no drawing here: the stand-in only keeps the angle that Lever and WheelLever set.
 */
using UnityEngine;

namespace PixelArtRotation {
    public class PixelRotation : MonoBehaviour {
        public int Angle;
    }
}
