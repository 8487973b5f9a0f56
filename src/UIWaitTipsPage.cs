/*
 * Closes its own page eight seconds after its first frame.
 */
using UnityEngine;

public class UIWaitTipsPage : MonoBehaviour
{
    private float startTime;
    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    void Update()
    {
        // Seconds since Start; the page closes once this passes 8.
        if (Time.time - startTime > 8)
        {
            UIManager.ClosePage(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }

    public void RestartCount()
    {


    }

    private void OnDestroy()
    {

    }
}
