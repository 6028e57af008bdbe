/*
 * Static per-frame steps for screen transitions. Each call nudges an Image's alpha, or a camera's
 * orthographic size plus a background's transform, by one step and returns true once the goal is
 * reached, so callers repeat the call until it reports completion.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameCore
{
    public class EffectController
    {
        /// <summary>
        /// Скорость Fade-эффекта
        /// </summary>
        private const float FADE_STEP = 1.34f;

        private const float ORTOGRAPHIC_SCALE = 0.005f;

        public EffectController()
        {

        }

        /// <summary>
        /// Запускается Fade-эффет, если объект стал непрозрачным, возвращается true (эффект закончился)
        /// </summary>
        /// <param name="fadeObject"></param>
        /// <returns></returns>
        public static bool FadeIn(Image fadeObject)
        {
            Color colorOfObjectToFadeIn = fadeObject.color;
            // Alpha rises by 1.34 per second of frame time, so a fade from 0 to 1 takes about 0.75
            // s; the last step can leave alpha slightly above 1.
            colorOfObjectToFadeIn.a += FADE_STEP * Time.deltaTime;
            fadeObject.color = colorOfObjectToFadeIn;

            if (colorOfObjectToFadeIn.a >= 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Запускается Fad-эффект и, если объект прозрачный, возвращается true (эффект закончился)
        /// </summary>
        /// <param name="fadeObject"></param>
        /// <returns></returns>
        public static bool FadeOut(Image fadeObject)
        {

            Color colorOfObjectToFadeOut = fadeObject.color;
            // Mirror of FadeIn: a fade from 1 to 0 also takes about 0.75 s and can end slightly
            // below 0.
            colorOfObjectToFadeOut.a -= FADE_STEP * Time.deltaTime;
            fadeObject.color = colorOfObjectToFadeOut;

            if (colorOfObjectToFadeOut.a <= 0)
            {
                return true;
            }
            return false;
        }

        public static bool ZoomIn(Camera mainCamera, GameObject background, float goal)
        {
            // The size changes by a fixed 0.005 per call, independent of frame time, so going from
            // 5 to 4.5 takes 100 calls however long each frame is.
            mainCamera.orthographicSize -= ORTOGRAPHIC_SCALE;
            background.transform.localScale =
                Vector3.Lerp(background.transform.localScale, new Vector3(0.9f, 0.9f, 0.9f), Time.deltaTime * 0.8f);

            if (mainCamera.orthographicSize <= goal)
            {
                return true;
            }
            return false;
        }

        public static bool ZoomOut(Camera mainCamera, GameObject background, float goal)
        {
            mainCamera.orthographicSize += ORTOGRAPHIC_SCALE;
            background.transform.localScale =
                Vector3.Lerp(background.transform.localScale, new Vector3(1f, 1f, 1f), Time.deltaTime * 0.8f);
            // Only ZoomOut recenters the background, moving it toward its local origin at 30 units
            // per second while its scale eases back toward 1.
            background.transform.localPosition = 
                Vector3.MoveTowards(background.transform.localPosition, Vector3.zero, Time.deltaTime * 30);

            if (mainCamera.orthographicSize >= goal)
            {
                return true;
            }
            return false;
        }
    }
}
