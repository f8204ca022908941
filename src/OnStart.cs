/*
 * On the first Start since launch, shows the first child, then fades it out and hides it; later
 * instances start with it hidden.
 */
using UnityEngine;

public class OnStart : MonoBehaviour
{
    private float timeTick;
    /// <summary>
    /// Static, so once one fade ends every later instance skips the overlay.
    /// </summary>
    private static bool isStartUp = true;

    void Start()
    {
        if (isStartUp)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    void Update()
    {
        if (isStartUp)
        {
            timeTick += Time.deltaTime;
            if (timeTick >= 0.5f && timeTick < 1f)
            {
                // Alpha falls linearly from 1 to 0 over the second half-second; at 0.75s it is
                // 0.5.
                transform.GetChild(0).GetComponent<exSprite>().color = new Color(1, 1, 1, 1 - (timeTick - 0.5f) * 2);
            }
            else if (timeTick >= 1f)
            {
                isStartUp = false;
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
