/*
 * Shows frames per second in a GUIText by keeping a queue of unscaled timestamps from the last
 * second.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FPS : MonoBehaviour {

    private GUIText fpsShow;
    private Queue<float> updatePoints = new Queue<float>();

    void Awake()
    {
        fpsShow = this.GetComponent<GUIText>();
    }

    void Update () {
        this.transform.SetAsLastSibling();   

        while (updatePoints.Count > 0)
        {
            if (Time.unscaledTime - updatePoints.Peek() > 1)
                updatePoints.Dequeue();
            else
                break;
        }
        updatePoints.Enqueue(Time.unscaledTime);

        // The current frame is left out of the count: at a steady 60 fps, 61 timestamps fall
        // within one second, so 60 is shown.
        fpsShow.text = updatePoints.Count - 1 + " fps";
    }
}
