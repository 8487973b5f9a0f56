/*
 * Each frame sets the Y scale to the X scale times screen height over width, so an X of 1 on a
 * 1920×1080 screen gives a Y of 0.5625.
 */
using UnityEngine;

public class UISpriteAutoLength : MonoBehaviour {
    //初始化
    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
        if (transform.parent.GetComponent<Canvas>())
        {
        }
        
        transform.localScale = new Vector3(transform.localScale.x, (float)Screen.height / Screen.width * transform.localScale.x, transform.localScale.z); 
	}
}
