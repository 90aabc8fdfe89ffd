/*
 * Snaps a scrollbar-driven menu to evenly spaced stops, one per child, and scales the child at the
 * chosen stop toward full size while the others shrink. The stops are rebuilt every frame, so
 * adding or removing children takes effect at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeMenu : MonoBehaviour
{
    public GameObject scrollbar;
    float scroll_pos = 0;
    float[] pos;

    void Start()
    {
        
    }

    void Update()
    {
        pos = new float[transform.childCount];
        // With 5 children the gap is 0.25 and the stops are 0, 0.25, 0.5, 0.75 and 1.
        float distance = 1f/ (pos.Length-1f);
        for (int x=0; x < pos.Length; x++)
        {
            pos[x] = distance * x;
        }
        // While the button is held only the drag position is recorded, and snapping starts only
        // after release.
        if (Input.GetMouseButton(0))
        {
            scroll_pos = scrollbar.GetComponent<Scrollbar>().value;
        }else
        {
            for(int x=0; x < pos.Length; x++)
            {
                // Each stop owns a window half a gap to either side. With a gap of 0.25, a
                // released value of 0.6 falls in the window of stop 0.5 (0.375 to 0.625), so the
                // bar eases 10% of the way toward 0.5 each frame. A value exactly on a window edge
                // matches no stop.
                if (scroll_pos < pos[x] + (distance/2) && scroll_pos > pos[x] - (distance / 2))
                {
                    scrollbar.GetComponent<Scrollbar>().value = Mathf.Lerp(scrollbar.GetComponent<Scrollbar>().value, pos[x], 0.1f);
                }
            }
        }

        for (int x = 0; x < pos.Length; x++)
        {
            if (scroll_pos < pos[x] + (distance / 2) && scroll_pos > pos[x] - (distance / 2))
            {
                // The selected child grows back toward full size, a tenth of the gap each frame.
                transform.GetChild(x).localScale = Vector2.Lerp(transform.GetChild(x).localScale, new Vector2(1f,1f), 0.1f);
                for(int q = 0; q < pos.Length; q++)
                {
                    if (q != x)
                    {
                        // Every other child eases toward 0.8 scale at the same rate.
                        transform.GetChild(q).localScale = Vector2.Lerp(transform.GetChild(q).localScale, new Vector2(0.8f, 0.8f), 0.1f);
                    }
                }
            }
        }
    }
}
