/*
 * Drives the in-room header for a horizontal and a vertical layout, writing the same room id, bet
 * and lamp text to both copies of each field. Start wires the back and chat buttons to play a
 * click sound and open their pages. The join countdown is a single DOTween sequence held in
 * _countdownTwSeq: starting a new one or skipping kills the old one first, and the countdown
 * panels are hidden either by the skip or when the sequence completes. Calls for the entrance
 * animation are passed on to an optional child component.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game42
{
  internal class UIGame42ForUI : MonoBehaviour
  {

    #region Start Ani

    /// <summary>
    /// マッチングスタートアニメーションの開始と終了位置のハンドルを返す
    /// 本体スクリプトからアニメーションさせることはまずないためここから制御しています
    /// </summary>
    internal Transform[] GetJumpAniPos()
    {
      // Starts as two empty slots so the fallbacks below still fill both when no child component
      // is attached.
      var rtn = new Transform[2];
      if (m_CardStartAni != null)
      {
        rtn = m_CardStartAni.GetJumpAniPos();
      }
      // Any slot the child leaves null falls back to this object's transform, so callers always
      // get two positions.
      if (rtn[0] == null)
      {
        rtn[0] = transform;
      }
      if (rtn[1] == null)
      {
        rtn[1] = transform;
      }
      return (rtn);
    }

    /// <summary>
    /// カードが入室したよのアニメ
    /// </summary>
    internal IEnumerator JumpMyCharaIn()
    {
      if (m_CardStartAni != null)
      {
        // Yielding the child's coroutine makes the caller wait for the entrance animation; with no
        // child it finishes at once.
        yield return m_CardStartAni.JumpMyCharaIn();
      }
    }
    #endregion // Start Ani

    /// <summary>
    /// ベースランプのカウントダウンをスキップしたいときに
    /// </summary>
    internal void SkipUiCountDown()
    {
      if (_countdownTwSeq != null)
      {
        // Kill(false) does not complete the sequence, so its OnComplete never runs RuleFinished;
        // the panels are hidden here directly instead.
        _countdownTwSeq.Kill(false);
      }
      if (m_WaitCountdownTxtH != null)
      {
        // The text's parent is the whole countdown panel, so hiding it removes the backdrop along
        // with the digits.
        m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(false);
      }
      if (m_WaitCountdownTxtV != null)
      {
        m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(false);
      }
      if (m_CardStartAni != null)
      {
        m_CardStartAni.SkipUiCountDown();
      }
    }

    /// <summary>
    /// ゲームアップを表示した時に黙らせる用
    /// </summary>
    private void RuleFinished()
    {
      if (m_WaitCountdownTxtH != null)
      {
        m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(false);
      }
      if (m_WaitCountdownTxtV != null)
      {
        m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(false);
      }
    }

    [Header("Child Scp")]
    [SerializeField] private UIGame42ForUICardStart m_CardStartAni;

    #region Horizontal

    [Header("Horizontal")]
    [SerializeField] private Text m_RoomIdTxtH;

    /// <summary>
    /// ベットポイントを表示するテキスト
    /// </summary>
    [SerializeField] private Text m_BindTxtH;

    /// <summary>
    /// 自分のヘッダー用
    /// </summary>
    [SerializeField] private Text m_PeriodeTxtH;

    /// <summary>
    /// 参画待ち人数のカウントダウンを表示するテキスト
    /// </summary>
    [SerializeField] private Text m_WaitCountdownTxtH;

    ///チ〜ム戦のときのみ表示されるチャットボタン
    ///確実にアタッチしなきゃいけないものじゃないので
    ///nullチェックするようになっている
    [SerializeField] private Button m_ChatBtnH;

    /// <summary>
    /// 戻るボタン用
    /// </summary>
    [SerializeField] private Button m_BackBtnH;

    #endregion // Horizontal

    #region Vertical

    [Header("Vertical")]
    [SerializeField] private Text m_RoomIdTxtV;

    /// <summary>
    /// ベットポイントを表示するテキスト
    /// </summary>
    [SerializeField] private Text m_BindTxtV;

    /// <summary>
    /// 自分のヘッダー用
    /// </summary>
    [SerializeField] private Text m_PeriodeTxtV;

    /// <summary>
    /// 参画待ち人数のカウントダウンを表示するテキスト
    /// </summary>
    [SerializeField] private Text m_WaitCountdownTxtV;

    ///チ〜ム戦のときのみ表示されるチャットボタン
    ///確実にアタッチしなきゃいけないものじゃないので
    ///nullチェックするようになっている
    [SerializeField] private Button m_ChatBtnV;

    /// <summary>
    /// 戻るボタン用
    /// </summary>
    [SerializeField] private Button m_BackBtnV;

    #endregion // Vertical

    /// <summary>
    /// 参入開始カウントダウン用のトゥイーン
    /// </summary>
    private Sequence _countdownTwSeq;

    #region Back btn

    /// <summary>
    /// 戻るページを開く
    /// </summary>
    private void OnClickBack()
    {
      // The click sound starts before the page opens; the same pair of steps is used for the chat
      // button.
      LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.CLICK));
      UIGame42BackPage.PageOpen();
    }

    #endregion // Back btn

    #region Chat btn

    /// <summary>
    /// チャットページを開く
    /// </summary>
    private void OnClickChat()
    {
      LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.CLICK));
      UIGame42ChatPage.PageOpen();
    }

    #endregion // Chat btn

    /// <summary>
    /// ベースランプ消灯数をセットする
    /// </summary>
    /// <param name="nextNum">ベースランプ消灯数</param>
    internal void SetBaseLampNum(int nextNum)
    {
      // For example, 5 gives "P : 5" on both layouts.
      var str = "P : " + nextNum;
      UIHelper.SetText(m_PeriodeTxtH, str, 22);
      UIHelper.SetText(m_PeriodeTxtV, str, 22);
    }

    /// <summary>
    /// もう入室してるときにチャット用のボタンを表示しない処理
    /// </summary>
    /// <param name="checkFlg">表示・非表示</param>
    internal void SetActiveChatButton(bool checkFlg)
    {
      if (m_ChatBtnH != null)
      {
        m_ChatBtnH.gameObject.SetActive(checkFlg);
      }
      if (m_ChatBtnV != null)
      {
        m_ChatBtnV.gameObject.SetActive(checkFlg);
      }
    }

    void Start()
    {
      // Each back button and each chat button is optional; any that is not attached is skipped,
      // and both layouts share one handler per action.
      if (m_BackBtnH != null)
      {
        m_BackBtnH.onClick.AddListener(OnClickBack);
      }
      if (m_BackBtnV != null)
      {
        m_BackBtnV.onClick.AddListener(OnClickBack);
      }
      if (m_ChatBtnH != null)
      {
        m_ChatBtnH.onClick.AddListener(OnClickChat);
      }
      if (m_ChatBtnV != null)
      {
        m_ChatBtnV.onClick.AddListener(OnClickChat);
      }
    }


    /// <summary>
    /// 部屋番号　＊＊＊ nnn
    /// </summary>
    internal void SetRoomId(int mode, string key3wRnd)
    {
      // PadLeft only lengthens short keys, so "7" becomes "007" while a key of three or more
      // characters is kept as is.
      var roomNumStr = Game42Common.GetGameMode3WStr((eGameMode42)mode) + " " + key3wRnd.PadLeft(3, '0');
      UIHelper.SetText(m_RoomIdTxtH, roomNumStr, 22);
      UIHelper.SetText(m_RoomIdTxtV, roomNumStr, 22);
    }

    /// <summary>
    /// ベットポイント 賞金用のテキスト
    /// </summary>
    internal void SetBetPointNum(int num)
    {
      var str = "<color=#ECABFFFF>Bind: </color>" + TextUtility.FormatNumber(num);
      UIHelper.SetText(m_BindTxtH, str, 22);
      UIHelper.SetText(m_BindTxtV, str, 22);
    }

    internal void SetActiveWaitCountdownNum(bool checkFlag)
    {
    }
    /// 参入ダブルクリックカウントダウン.
    internal void SetDoubleClickCountdownNum(int num)
    {
      var countdownNum = (int)UIHelper.ToSeconds(num);
      // The old sequence is killed without completing, so its OnComplete cannot hide the panels
      // that are switched on again just below.
      if (_countdownTwSeq != null)
      {
        _countdownTwSeq.Kill(false);
      }
      if (m_WaitCountdownTxtH != null)
      {
        m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(true);
      }
      if (m_WaitCountdownTxtV != null)
      {
        m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(true);
      }
      _countdownTwSeq = DOTween.Sequence();
      for (int i = countdownNum; i > 0; i--)
      {

        // The lambdas run later, and without this copy they would all read the shared loop
        // variable after the loop, when it is 0.
        int tempNum = i;
        if (m_WaitCountdownTxtH != null)
        {
          // Each pulse is placed at second countdownNum - i, so with 3 the digits 3, 2 and 1 show
          // at 0, 1 and 2 seconds; each scales to 1.2 and back over 0.3 seconds and writes its
          // digit when it starts.
          _countdownTwSeq.Insert(countdownNum - i, m_WaitCountdownTxtH.rectTransform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo).OnStart(() => UIHelper.SetNumberText(m_WaitCountdownTxtH, tempNum, false, 44)));
        }
        if (m_WaitCountdownTxtV != null)
        {
          _countdownTwSeq.Insert(countdownNum - i, m_WaitCountdownTxtV.rectTransform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo).OnStart(() => UIHelper.SetNumberText(m_WaitCountdownTxtV, tempNum, false, 44)));
        }
        // Appended items go to the current end of the sequence, which is the end of this pulse, so
        // with 3 the sound plays at 0.3, 1.3 and 2.3 seconds and the intervals carry the sequence
        // to 3.1 seconds.
        _countdownTwSeq.AppendCallback(() => LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.START_COUNTDOWN)));
        _countdownTwSeq.AppendInterval(0.8f);
      }
      // Runs only when the sequence plays through to its end; a kill skips it.
      _countdownTwSeq.OnComplete(() => RuleFinished());
    }

    /// <summary>
    /// カードが入室したよのアニメをスキップする
    /// </summary>
    internal void SkipJumpMyCharaIn()
    {
      if (m_CardStartAni != null)
      {
        m_CardStartAni.SkipJumpMyCharaIn();
      }
    }
  }
}
