/*
 * Shows a short text tip that closes itself a set number of seconds after its first frame.
 * OpenTipsPage sets the text and duration and scales the content image's height up to full over a
 * quarter second.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class UITipsPage : MonoBehaviour
{
    [SerializeField]
    private Text mContentText;

    [SerializeField]
    private Image mContentImage;

    /// <summary>
    /// Seconds the tip stays open, counted from Start; OpenTipsPage overwrites it.
    /// </summary>
    private float mCloseCD = 1;

    private float mStartPlayTime = 0;

    void Start()
    {
        mStartPlayTime = Time.time;
    }

    void Update()
    {
        if (Time.time - mStartPlayTime > mCloseCD)
        {
            UIManager.ClosePage(transform.gameObject);
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
        mContentText = null;
        mContentImage = null;
    }

    /// <summary>
    /// Created once and reused as the completion callback of every opening tween.
    /// </summary>
    private TweenCallback callback;


    public void OpenTipsPage(string content, float keepTime = 1)
    {
        mContentText.text = content;
        mCloseCD = keepTime;

        Tweener tween = mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutCirc);
        if (callback == null)
        {
            callback = () =>
            {

            };
        }
        tween.OnComplete(callback);
        Debug.LogError("OpenTipsPage:" + content + keepTime);

    }
}
