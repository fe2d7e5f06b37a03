using UnityEngine;

public class UIClickTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Logs the name of any 3D collider under the pointer every frame the left button is held.
        // Objects without colliders are never reported.
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                print("hit:" + hit.collider.gameObject.name);
            }
        }
    }
}
