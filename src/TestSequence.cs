/*
 * Draws two buttons around the screen centre on every GUI pass: Setup passes a VodPlayerParam to
 * BchPlayer.setupVodPlayer and Play calls BchPlayer.launchVodPlayer, while Update logs a line each
 * frame that BchPlayer.isPlaying returns true.
 */
using UnityEngine;

public class TestSequence : MonoBehaviour
{
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        if (BchPlayer.isPlaying()) {
            Debug.Log(">>> Player Playing !!!");
        }
    }

    void OnGUI () {
        float width = 128f;
        float height = 128f;
        // Centres a 128 by 128 area and offsets the buttons 64 pixels up and down; on a 1280x720
        // screen x is 576 and Setup's top edge is 232.
        float x = (Screen.width - width) / 2f;
        float y = (Screen.height - height) / 2f;

        if (GUI.Button(new Rect(x, y - 64f, width, height), "Setup")) {
            BchPlayer.setupVodPlayer(new VodPlayerParam() {
                pid  = "27",
                plyr_ssn = "YOUR_PLAYER_SESSION",
                page_ssn = string.Empty,
                d  = "+O0l7PEFQeoT8TQeJhXSX1op30GD7PQhYM7yXDL4OI8AdBc4iaiRaw==",
                bk = string.Empty
            });
        } else if (GUI.Button(new Rect(x, y + 64f, width, height), "Play")) {
            BchPlayer.launchVodPlayer();
        }
    }
}
