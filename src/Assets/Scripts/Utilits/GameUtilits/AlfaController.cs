/*
 * Changes a sprite's alpha by a step on each call and reports when it is fully transparent or
 * fully opaque. It is meant to be called repeatedly, for example once per frame.
 */
using UnityEngine;

namespace GameUtilits
{
    public static class AlfaController
    {
        public static bool AlfaIn(SpriteRenderer sprite, float value = 0.25f)
        {
            Color color = sprite.color;
            // No clamping: alpha 0.1 with step 0.25 becomes −0.15 and returns true.
            color.a -= value;
            sprite.color = color;

            if (color.a <= 0)
            {
                return true;
            }

            return false;
        }

        public static bool AlfaOut(SpriteRenderer sprite, float value = 0.25f)
        {
            Color color = sprite.color;
            // From 0 with the default step, the fourth call reaches 1 and returns true.
            color.a += value;
            sprite.color = color;

            if (color.a >= 1f)
            {
                return true;
            }

            return false;
        }
    }
}
