/*
 * Builds a touch rectangle for each SwipeControl from where its object appears on screen, then
 * hands the rectangles to the controls and configures them. Each frame, every control's smoothed
 * value turns its object about the y axis.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Example3D : UnityEngine.MonoBehaviour
{
    public SwipeControl[] swipeCtrl;
    private UnityEngine.Rect[] mouseRect;
    public System.Collections.IEnumerator Start() {
        // Rects use GUI coordinates, so the y from WorldToScreenPoint is flipped against
        // Screen.height. This pass must fill every y before the next pass reads the following
        // entry's y.
        mouseRect = new UnityEngine.Rect[swipeCtrl.Length];
        {
            int i = 0;
            while (i < swipeCtrl.Length) {
                UnityEngine.Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(swipeCtrl[i].transform.position);
                mouseRect[i] = new UnityEngine.Rect(screenPos.x, UnityEngine.Screen.height - screenPos.y, 0, 0);
                i++;
            }
        }
        {
            for (int i = 0; i < swipeCtrl.Length; mouseRect[i].width = UnityEngine.Screen.width, i++) {
                // Height is the gap to the next control, so y 100 and 300 give 200. The last
                // control copies the previous height, and a lone control takes the full screen
                // height.
                if (swipeCtrl.Length > (i + 1)) {
                    mouseRect[i].height = mouseRect[i + 1].y - mouseRect[i].y;
                }
                else if ((i - 1) >= 0) {
                    mouseRect[i].height = mouseRect[i - 1].height;
                }
                else {
                    mouseRect[i].height = UnityEngine.Screen.height;
                }
            }
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
        {
            int i = 0;
            while (i < swipeCtrl.Length) {
                // Centres each rect on its anchor, so y 100 with height 200 becomes 0. A negative
                // x is set to 1.
                mouseRect[i].x = mouseRect[i].x - (mouseRect[i].width * 0.5f);
                if (!(mouseRect[i].x >= 0)) {
                    mouseRect[i].x = 1;
                }
                if (!(mouseRect[i].width <= UnityEngine.Screen.width)) {
                    mouseRect[i].width = UnityEngine.Screen.width - 2;
                }
                mouseRect[i].y = mouseRect[i].y - (mouseRect[i].height * 0.5f);
                swipeCtrl[i].partWidth = UnityEngine.Screen.width * 0.3f;
                swipeCtrl[i].maxValue = 10;
                // The rect is set before the edge rects are derived from it and before Setup runs.
                swipeCtrl[i].SetMouseRect(mouseRect[i]);
                swipeCtrl[i].CalculateEdgeRectsFromMouseRect();
                swipeCtrl[i].Setup();
                i++;
            }
        }
    }
    public void Update() {
        {
            for (int i = 0; i < swipeCtrl.Length; i++) {
                // Each unit of smoothValue is a quarter turn, so 1.5 gives 135 degrees.
                float angle = swipeCtrl[i].smoothValue * 90f;
                UnityEngine.Vector3 angles = swipeCtrl[i].transform.eulerAngles;
                angles.y = angle;
                swipeCtrl[i].transform.eulerAngles = angles;
            }
        }
    }
}
