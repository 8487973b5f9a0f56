/*
 * Keeps the screen in either landscape or portrait and shows the matching one of two UI roots.
 * SetOrientation fixes Screen.orientation and the autorotate flags, stores the choice in
 * PlayerPrefs under "Screen" (1 for landscape, 2 for portrait), then shows one root and hides the
 * other. OnEnable reads that key back and reapplies it, so the last choice survives restarts.
 * Before any root is shown or hidden, ResolveRoots fills any unassigned root reference from a
 * child path.
 */
using UnityEngine;
using DG.Tweening;



public class UIWhirlSet : MonoBehaviour
{
    [SerializeField]
    GameObject m_HorizontalGo;
    [SerializeField]
    GameObject m_VerticalGo;
    Camera cam;

    public void SetOrientation_1(bool landscape)
    {
        // This must run before the SetActive calls at the end, which use both root fields. If a
        // field is unset and its child path is absent, the lookup throws a NullReferenceException.
        ResolveRoots();
        if (landscape)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            PlayerPrefs.SetInt("Screen", 1);

        }
        else {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }
        m_HorizontalGo.SetActive(landscape);
        m_VerticalGo.SetActive(!landscape);
    }

    void Start()
    {

    }

    /// <summary>
    /// This runs on every enable, not just once. GetInt returns 0 for a missing key, so a first
    /// launch takes the else branch and starts in landscape. Only a stored 2 restores portrait.
    /// </summary>
    void OnEnable()
    {
       
        cam = FindObjectOfType<Camera>();

        if (PlayerPrefs.GetInt("Screen") == 2)
        {
            SetOrientation(false);
        }
        else
        {
            SetOrientation(true);

        }

    }

    private void RestoreSavedOrientation()
    {
        cam = FindObjectOfType<Camera>();

        if (PlayerPrefs.GetInt("Screen") == 2)
        {
            SetOrientation(false);
        }
        else
        {
            SetOrientation(true);

        }

    }

    public void SetOrientation(bool landscape)
    {
        ResolveRoots();
        if (landscape)
        {
            // The autorotate flags only govern rotation while Screen.orientation is AutoRotation.
            // With this fixed value the screen stays in LandscapeLeft.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            PlayerPrefs.SetInt("Screen", 1);

        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }
        // Exactly one root is active afterwards: true shows the horizontal root and hides the
        // vertical one.
        m_HorizontalGo.SetActive(landscape);
        m_VerticalGo.SetActive(!landscape);
    }

    void Update()
    {

    }


    private void OnOrientationIdle() {
    }

    /// <summary>
    /// Picks the layout by whether a direct child named "Canvas_H" exists. Without it the roots are
    /// CanvasH/Root_H and CanvasV/Root_V. With it they are Canvas_H/Root_H and "Canvas_H
    /// (1)"/Root_V. Only null fields are looked up, so references assigned in the inspector take
    /// precedence.
    /// </summary>
    private void ResolveRoots()
    {
        if (transform.Find("Canvas_H") == null)
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
            }
        }
        else
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
            }
        }

    }


    private void AdjustReferenceResolution()
    {
    }

    /// <summary>
    /// Performs the same lookup as ResolveRoots, filling only root fields that are still null.
    /// </summary>
    private void FindRoots()
    {
        if (transform.Find("Canvas_H") == null)
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
            }
        }
        else
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
            }
        }
    }
}
