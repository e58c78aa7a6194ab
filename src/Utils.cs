/*
 * Scales coordinates from an 800 by 480 layout to the current screen, so getX(400) is half of
 * Screen.width; percX and percY compute the same as getX and getY.
 */
using UnityEngine;

public class Utils {
    public static float getX (float valX) {
        return (((valX / 800f) * 100f) / 100f) * Screen.width;
    }

    public static float getY (float valY) {
        return (((valY / 480f) * 100f) / 100f) * Screen.height;
    }

    public bool isBackKeyPressed () {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    public static float percX (float valX) {
        return (((valX / 800f) * 100f) / 100f) * Screen.width;
    }

    public static float percY (float valY) {
        return (((valY / 480f) * 100f) / 100f) * Screen.height;
    }
}
