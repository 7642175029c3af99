/*
 * Moves the object on its local X/Z plane from the arrow keys each frame, then in LateUpdate sets
 * its height to wherever a downward ray cast from ten units above it hits.
 */
using UnityEngine;

namespace Altatia.Tools
{
    public class Altatia_KeyboardMove : MonoBehaviour
    {
        public float Speed = 2f;

        void Update()
        {
            // Left takes priority over right, and down over up, when both keys of a pair are held.
            float x = (Input.GetKey(KeyCode.LeftArrow) ? -Speed : (Input.GetKey(KeyCode.RightArrow) ? Speed : 0f)) ;
            float z = (Input.GetKey(KeyCode.DownArrow) ? -Speed : (Input.GetKey(KeyCode.UpArrow) ? Speed : 0f)) ;

            transform.Translate(x * Time.deltaTime, 0 , z * Time.deltaTime);
        }

        void LateUpdate()
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position + Vector3.up * 10f, Vector3.down, out hit))
            {
                var pos = transform.position;
                pos.y = hit.point.y;
                transform.position = pos;
            }
        }
    }
}
