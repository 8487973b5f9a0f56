using Firebase.Messaging;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using w;
using Object = UnityEngine.Object;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

/// <summary>
/// 游戏入口用于初始化游戏中必须的参数
/// </summary>
public partial class Boot : LMMonoSingleton<Boot>
{
    #region
    [Header("Special for textas")]
    [SerializeField] Sprite m_HuanpiBgTexas;
    [SerializeField] Sprite m_HuanpiBgTexasV;
    [SerializeField] Sprite m_HuanpiTableTexas;
    [SerializeField] Sprite m_HuanpiChairTexas;
    [Header("Special for domino")]
    [SerializeField] Sprite m_HuanpiBgDomino;
    [SerializeField] Sprite m_HuanpiBgDominoV;
    [SerializeField] Sprite m_HuanpiTableDomino5;
    [SerializeField] Sprite m_HuanpiTableDomino7;
    internal Sprite[] GetHuanpiImgs(string type)
    {
        Sprite[] huanpi = new Sprite[(int)HUANPI_IMG.total];
        if (type.Equals("4"))
        {
            huanpi[(int)HUANPI_IMG.bgImg] = m_HuanpiBgTexas;
            huanpi[(int)HUANPI_IMG.bgImgV] = m_HuanpiBgTexasV;
            huanpi[(int)HUANPI_IMG.table0Img] = m_HuanpiTableTexas;
            huanpi[(int)HUANPI_IMG.chairImg] = m_HuanpiChairTexas;
        }
        else if (type.Equals("5"))
        {
            huanpi[(int)HUANPI_IMG.bgImg] = m_HuanpiBgDomino;
            huanpi[(int)HUANPI_IMG.bgImgV] = m_HuanpiBgDominoV;
            huanpi[(int)HUANPI_IMG.table0Img] = m_HuanpiTableDomino5;
            huanpi[(int)HUANPI_IMG.table1Img] = m_HuanpiTableDomino7;
        }
        return huanpi;
    }
    internal enum HUANPI_IMG
    {
        bgImg,
        table0Img,
        table1Img,
        chairImg,
        bgImgV,
        total,
    };
    #endregion

    private static Boot _install;

    public static Boot Install()
    {
        return _install;
    }

    void Awake()
    {
        _install = this;
        if (Screen.width > Screen.height)
        {
            if (Screen.width / (float)Screen.height > 16f/9)
			{
                needChangeCanvasScaler = true;
            }
        }
        else
        {
            if (Screen.width / (float)Screen.height > 9 / 16f)
            {
                return;
            }
            needChangeCanvasScaler = true;
        }
    }

	private bool needChangeCanvasScaler = false;

    void Update()
    {
        StateMachine.Update ();
		NetClient.Update ();
        FrameRateKeeper ();
    }

	private string _deviceToken = string.Empty; 
	public string deviceToken
	{
		get
		{
			return _deviceToken;
		}
		set
		{
			_deviceToken = value;
		}
	}

    void FrameRateKeeper()
    {
        if (needChangeCanvasScaler)
		{
            if (Time.frameCount % 3 != 0)
            {
                return;
            }
            var scalers = Object.FindObjectsOfType<CanvasScaler>();
            if (scalers == null)
            {
                return;
            }
            for (int i = 0; i < scalers.Length; i++)
            {
                if (Screen.width > Screen.height)
				{
                    if (Screen.width / (float)Screen.height > 16f /9)
					{
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 1)
                            {
                                scalers[i].matchWidthOrHeight = 1;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                    }
                    else
                    {
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 1)
                            {
                                scalers[i].matchWidthOrHeight = 1;
                            }
                        }
                    }
                }
                else
                {
                    if (Screen.width / (float)Screen.height > 9 /16f)
					{
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 1)
                            {
                                scalers[i].matchWidthOrHeight = 1;
                            }
                        }
                    }
                    else
                    {
                        if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                        else
                        {
                            if (scalers[i].matchWidthOrHeight != 0)
                            {
                                scalers[i].matchWidthOrHeight = 0;
                            }
                        }
                    }
                }
            }
        }
    }

	private void Start()
    {
        Debug.Log("streamingAssetsPath " + Application.streamingAssetsPath);
        Debug.Log("persistentDataPath " + Application.persistentDataPath);
        Debug.LogError("AppID:" + Application.identifier);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);

        StateMachine.Init();

        LMMonoSingleton<SoundManager>.GetInstance().Init();

        LMMonoSingleton<GameManager>.GetInstance().Init();

        LoadServres();

        NetClient.Init();
        NetClient.Connected += OnConnected;
        NetClient.ConnectedFailed += OnConnectedFailed;

        FirebaseMessaging.TokenReceived += HandleTokenReceived;
        FirebaseMessaging.MessageReceived += HandleMessageReceived;
        FirebaseMessaging.Subscribe("/topics/alluser");
        FirebaseMessaging.Subscribe("/topics/" + CurTargetId());
        FirebaseMessaging.Subscribe("/topics/android");
    }

    void OnConnected(bool success)
    {
        if (StateMachine.curState == "CStateLogin")
        {
            UIManager.HideWindow(UIManager.UI_Net_Closed);
        }
        if (success)
        {
            Debug.Log("Connected Success");
            if (StateMachine.curState == "CStateLogin")
            {
                if (!LoginManager.isGetAdUrl)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().OnBegionLogin();
                }
            }
        }
    }

    void OnConnectedFailed(string reason)
    {
        if (StateMachine.curState == "CStateLogin")
        {
            return;
        }
        Debug.Log("Connected Failed : " + reason);

        if (!NetClient.isInActive)
        {
            if (UIManager.CurWindowState() != UIManager.UI_Net_Closed)
            {
                UIManager.ShowWindow(UIManager.UI_Net_Closed, false);
            }
            NetClient.SetCannotConnect(true);
        }
    }

    public void LoadServres()
    {
        StartCoroutine(WWWServers("http://203.0.113.10/server.dat"));
        StartCoroutine(WWWServers("http://203.0.113.11/server.dat"));
    }
    IEnumerator WWWAnnounce(string url)
    {
        WWW postData = new WWW(url);
        yield return postData;

        if (postData != null && postData.isDone)
        {
            if (postData.error != null)
            {
                Debug.LogError(postData.error);
            }
            else
            {
                OnAnnounceShow(postData.text);
            }
        }
        else
        {
            Debug.LogError(" postData is null !!! ");
        }
    }

    public void StartConnect(string sIP, int iPort)
    {
        Debug.Log("Begin Connet : " + sIP + ":" + iPort);
        NetClient.NewConnecting(sIP, iPort);
    }
    void OnQuitGame(MessageBoxResult msg)
    {
        Debug.Log("关闭应用程序");
        Application.Quit();
    }

    void OnDestroy()
    {
    }

    public void HandleTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        _deviceToken = token.Token;
        Debug.LogError("Token:" + token.Token + ":" + Install().deviceToken);
    }

    public void HandleMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.LogError("Token:" + e.Message.From);
        if (e.Message.Notification != null && e.Message.Notification.Body != null && e.Message.Notification.Body != string.Empty)
        {
            GameObject go = UIManager.ShowWindow(UIManager.UI_NotificationTopTips, false);
            if (go != null)
            {
                NotificationTopTipsPage topTipsPage = go.GetComponent<NotificationTopTipsPage>();
                topTipsPage.SetShowMessage(e.Message.Notification.Body);
            }
        }
    }

	public static string CurTargetId()
	{
		string str = UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : UnityEngine.Application.identifier;
		str = str.Replace (".", string.Empty);
		Debug.LogError("idSTR:"+ str);
		return str;
	}
    private void OnAnnounceShow(string data)
    {
        GameObject go = UIManager.ShowWindow(UIManager.UI_Announce, false);
        if (go != null)
        {
            UIAnnouncementPage page = go.GetComponent<UIAnnouncementPage>();
            if (page != null)
            {
                page.AddAnnounce(data);
            }
        }
    }
}
