/*
 * Drives a poker panel's numeric and jackpot displays: credit, bet, FUL card, bonus, shadow bonus,
 * cash, per-row chip counts and a ten-row jackpot table whose rows follow enJoppyType order.
 * Values are read back from the text they are shown in, so counters parse the current text
 * (ignoring any "label:" prefix and commas), tween to a target with DOTween and reformat on every
 * update. Flashing is an alpha yoyo tween, and counter and flash tweens are kept in lists or slots
 * so StopTweens, Init and OnDestroy can kill them. The End...Win methods count a prize display
 * down and the credit up, returning the seconds this takes. The jackpot bonus runs as a coroutine
 * that walks a highlight over the rows and ends by calling SendJackpotEnd on UIGame6Root.
 */
namespace Game6
{
    using DG.Tweening;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame6Chips : MonoBehaviour
    {
        /// <summary>
        /// Colour given to even-indexed jackpot rows by SetJappyText and SetJappyTextWithAni; odd
        /// rows get white.
        /// </summary>
        private Color TextColor_Yellow = new Color(1f, 0.8f, 0.2f, 1f);
        [SerializeField]
        private UnityEngine.UI.Text mTFFULText;
        [SerializeField]
        private UnityEngine.UI.Text mTFCrditText;
        [SerializeField]
        private UnityEngine.UI.Text mTFBetText;
        [SerializeField]
        private UnityEngine.UI.Text mBonusShadowText;
        [SerializeField]
        private UnityEngine.UI.Text mCashText;
        [SerializeField]
        private UnityEngine.UI.Text mBonusCountText;
        [SerializeField]
        private UnityEngine.UI.Text mCurCardTypeText;
        [SerializeField]
        private UnityEngine.UI.Text mJappyPointText;
        /// <summary>
        /// Per-row chip prize counts. SetChipsPrize fills them in reverse order without commas, and
        /// the win methods index them as 10 - cardType.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Text[] mChipsCountTexts;
        /// <summary>
        /// Per-row bet values filled from the bet list. ResetColor walks this array with the length
        /// of mChipsCountTexts, so it must be at least that long.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Text[] mChipsValueTexts;
        /// <summary>
        /// Jackpot values indexed by enJoppyType ordinal. Index 0 shows values[10] and index 9
        /// shows values[1], so payout tables need at least eleven entries.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Text[] mJappyValueTexts;
        /// <summary>
        /// Each child, in enJoppyType order, is a row label Text whose first child is a value Text
        /// and which has a child named "Mask" holding an Image. HideAllChipsMask and the jackpot
        /// animation look these up by index and name.
        /// </summary>
        [SerializeField]
        private GameObject mJackPotRoot;
        /// <summary>
        /// Handle of the running jackpot coroutine, kept so StopJappyTween and StopCor can stop it.
        /// </summary>
        private Coroutine mJappyAniCor;
        private Coroutine mJpTextAniCor;
        private Coroutine FullAniCor;
        /// <summary>
        /// Looping alpha tweens made by ControlTextFlashing. The list is created on first use and
        /// set to null by StopTweens.
        /// </summary>
        private List<DG.Tweening.Tween> mTextFlashingTweenLst;
        private List<DG.Tweening.Tween> mImgFlashingTweenLst;
        /// <summary>
        /// Counter tweens from LetNumberJump and OnlyWinTextJump. StopTweens completes and kills
        /// them.
        /// </summary>
        private List<DG.Tweening.Tween> mCountJumpTweenLst;
        /// <summary>
        /// Five slots. Slot 0 is the JP point flash. Slots 1 and 2 are the start row's label and
        /// value flash, and slots 3 and 4 are the landing row's flash. StopJappyTween kills and
        /// clears every slot.
        /// </summary>
        private DG.Tweening.Tween[] mJappyTween;
        /// <summary>
        /// Current shadow-bonus flash, replaced each time a non-zero shadow value is shown.
        /// </summary>
        private DG.Tweening.Tween mFullWinTween;
        private int mDefaultBlind;
        private int mCurBonusCount;

        /// <summary>
        /// Animates the number in targetText from the value it currently shows to targetCount. The
        /// start value is the part after the last ':' with commas removed. If that part is not a
        /// number, no tween is made and the text is left as it is. Any text before the colon is
        /// kept as a prefix when the number is written.
        /// </summary>
        private void LetNumberJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float delay, float duration = -1f)
        {
            // -1 is the sentinel for "use the configured default duration".
            if (duration == -1f)
            {
                duration = UIGame6Config.TWEEN_PLAY_TIME;
            }
            long result = -1L;
            // Splitting on ':' keeps a prefix such as "CASH" apart from the number. Text without a
            // colon yields a one-element array, and SetTargetTextLetfValue then writes the bare
            // number.
            string[] strs = targetText.text.Split(new char[] { ':' });
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out result))
            {
                if (this.mCountJumpTweenLst == null)
                {
                    this.mCountJumpTweenLst = new List<DG.Tweening.Tween>();
                }
                // The tween drives a float from the current value to the target. Each update
                // floors it and reformats, so "CASH: 1,000" counting to 1500 shows "CASH: 1,000",
                // "CASH: 1,137" and so on, keeping the prefix.
                DG.Tweening.Tween item = DOTween.To(new DG.Tweening.Core.DOSetter<float>(delegate (float t)
                {
                    long curCount = (long) Mathf.Floor(t);
                    this.SetTextFormat(curCount, targetText, isAddComma, isAddLeftZero, strs);
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }), (float) result, (float) targetCount, duration).SetDelay<DG.Tweening.Tweener>(delay).OnComplete(new TweenCallback(delegate
                {
                    // The final write uses the exact long target, because the floored float may
                    // not land exactly on it.
                    this.SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                }));
                // Keeping the tween here lets StopTweens complete it, so the text ends on its
                // target.
                this.mCountJumpTweenLst.Add(item);
            }
        }

        public void ShowCash()
        {
            this.mCashText.gameObject.SetActive(true);
        }

        private IEnumerator ENShadowWin(long value)
        {
            this.SetShadowBonusValue(value);
            yield return new WaitForSeconds(1.5f);
        }

        /// <summary>
        /// The server card type maps to a jackpot row as 10 - cardType: 10 gives row 0 (RoyalFlush)
        /// and 1 gives row 9 (AcePair). The row value counts down by winCount while the credit
        /// counts up by the same amount, and the returned seconds let the caller wait for both.
        /// </summary>
        public float EndOnlyWin(long winCount, int cardType)
        {
            // Only rows 0 through 9 are highlighted.
            if (((10 - cardType) >= 0) && ((10 - cardType) <= 9))
            {
                this.SetCardType((enJoppyType) (10 - cardType), winCount);
            }
            float time = this.SetJappyWin(winCount, 10 - cardType);
            // isAdd makes the credit target the shown credit plus winCount. Both counters move by
            // the same difference when the row held at least winCount, so OnlyWinTextJump gives
            // them the same schedule.
            this.SetTFCrditValue(winCount, true, true, true, 0f, time, true);
            return time;
        }

        /// <summary>
        /// StopJappyTween runs first so a previous run's coroutine, flashes and masks are cleared.
        /// The JP text flash starts last because StopJappyTween kills slot 0 and hides the JP text.
        /// </summary>
        public void PlayJappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            this.StopJappyTween();
            this.mJappyAniCor = base.StartCoroutine(this.JappyBonusAnimation(startType, jappyType, jappyCount, soundAction));
            this.OnlyJPTextFlash();
        }

        /// <summary>
        /// Left-zero padding takes precedence over commas: 1234 becomes "000001234" with padding,
        /// "1,234" with commas, or "1234" otherwise. A non-empty strs array means the text had a
        /// "label:" form whose prefix must be kept.
        /// </summary>
        private void SetTextFormat(long value, Text targetText, bool isAddComma, bool isAddLeftZero, string[] strs)
        {
            string text = string.Empty;
            if (isAddLeftZero)
            {
                text = value.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                text = TextUtility.FormatNumber(value);
            }
            else
            {
                text = value.ToString();
            }
            if ((strs != null) && (strs.Length != 0))
            {
                this.SetTargetTextLetfValue(strs, targetText, text);
            }
            else
            {
                targetText.text = text;
            }
        }

        /// <summary>
        /// Shows the full-win amount with commas and flashes both the FUL label and the bonus text
        /// until they are stopped.
        /// </summary>
        public void SetFullWin(long winCount)
        {
            this.SetTextFormat(winCount, this.mBonusCountText, true, false, null);
            this.ControlTextFlashing(this.mTFFULText, true, -1f);
            this.ControlTextFlashing(this.mBonusCountText, true, -1f);
        }

        /// <summary>
        /// Called from OnDestroy after the tweens are stopped, so the stop code still finds these
        /// references.
        /// </summary>
        private void DestroyText()
        {
            this.mBonusShadowText = null;
            this.mCashText = null;
            this.mBonusCountText = null;
        }

        /// <summary>
        /// Stops the jackpot coroutine and every tween held in mJappyTween. It then hides all row
        /// masks and makes the JP point text fully transparent.
        /// </summary>
        private void StopJappyTween()
        {
            if (this.mJappyAniCor != null)
            {
                base.StopCoroutine(this.mJappyAniCor);
            }
            if (this.mJpTextAniCor != null)
            {
                base.StopCoroutine(this.mJpTextAniCor);
            }
            if (this.mJappyTween != null)
            {
                for (int i = 0; i < this.mJappyTween.Length; i++)
                {
                    if (this.mJappyTween[i] != null)
                    {
                        this.mJappyTween[i].Kill(true);
                        this.mJappyTween[i] = null;
                    }
                }
            }
            this.HideAllChipsMask();
            this.mJappyPointText.color = new Color(this.mJappyPointText.color.r, this.mJappyPointText.color.g, this.mJappyPointText.color.b, 0f);
        }

        /// <summary>
        /// Counts the chip row (10 - cardType) down and the credit up by winCount. If the jackpot
        /// value shown on that row equals half of betCount, the nearest parent Text of the value
        /// turns red. The chip count then flashes until stopped.
        /// </summary>
        public float EndMurinWin(long winCount, int cardType, long betCount)
        {
            float time = 0f;
            UnityEngine.MonoBehaviour.print("murni win" + winCount);
            time = this.SetChipsPrizeWin(winCount, 10 - cardType);
            this.SetTFCrditValue(winCount, true, true, true, 0f, time, true);
            // GetComponentsInParent includes the object itself first, so [0] is the value text and
            // [1] is the nearest ancestor Text. long.Parse throws if the text is empty or not a
            // number.
            long value = long.Parse(this.mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (value == (betCount / 2L))
            {
                this.mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            this.ControlTextFlashing(this.mChipsCountTexts[10 - cardType], true, -1f);
            return time;
        }

        private IEnumerator JappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            // One highlight step lasts the total jackpot time divided by the number of steps. That
            // is TWEEN_JAPPY_COUNT full laps of ten rows plus the last run, walked downward from
            // startType to jappyType.
            float unitTweenTime = UIGame6Config.TWEEN_JAPPY_TIME_ALL / ((10f * UIGame6Config.TWEEN_JAPPY_COUNT) + ((((int) startType) - ((int) jappyType) + 10) % 10) + 1);
            // The array is created lazily because OnlyJPTextFlash may have created it already.
            this.mJappyTween = this.mJappyTween ?? new DG.Tweening.Tween[5];
            Text blindText = this.mJackPotRoot.transform.GetChild((int) startType).GetComponent<Text>();
            Text jappyText = this.mJackPotRoot.transform.GetChild((int) jappyType).GetComponent<Text>();
            // The start row's label and its value child flash while the highlight runs. The
            // returned tweens are kept so they can be stopped when the walk ends.
            this.mJappyTween[1] = this.ControlTextFlashing(blindText, true, -1f);
            this.mJappyTween[2] = this.ControlTextFlashing(blindText.transform.GetChild(0).GetComponent<Text>(), true, -1f);
            this.mJappyTween[3] = null;
            this.mJappyTween[4] = null;
            // Loop sound for the highlight walk. The win sound further down marks the payout.
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_JIPPY_LOOP));
            bool isShowPair = false;
            // Runs TWEEN_JAPPY_COUNT full laps plus one final pass. Only the final pass may stop
            // on jappyType.
            for (int jj = 0; jj <= UIGame6Config.TWEEN_JAPPY_COUNT; jj++)
            {
                isShowPair = jj == UIGame6Config.TWEEN_JAPPY_COUNT;
                // Every pass starts from startType.
                enJoppyType nowType = startType;
                while (true)
                {
                    // A row is lit by setting its mask to half alpha for one step and then
                    // clearing it.
                    this.mJackPotRoot.transform.GetChild((int) nowType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    yield return new WaitForSeconds(unitTweenTime);
                    this.mJackPotRoot.transform.GetChild((int) nowType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                    if (isShowPair)
                    {
                        // On the final pass the walk stops at jappyType and leaves its mask lit.
                        // Starting at FullHouse (4) and landing on ThreeOfKind (7), the pass
                        // visits 4, 3, 2, 1, 0, 9, 8, 7, which is eight steps and matches (4 - 7 +
                        // 10) % 10 + 1.
                        if (nowType == jappyType)
                        {
                            this.mJackPotRoot.transform.GetChild((int) nowType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                            // When the landing row is the start row it is already flashing, so no
                            // second pair of flashes is started.
                            if (blindText != jappyText)
                            {
                                this.mJappyTween[3] = this.ControlTextFlashing(jappyText, true, -1f);
                                this.mJappyTween[4] = this.ControlTextFlashing(jappyText.transform.GetChild(0).GetComponent<Text>(), true, -1f);
                            }
                            break;
                        }
                    }
                    else if (nowType == ((startType == enJoppyType.AcePair) ? enJoppyType.RoyalFlush : (startType + 1)))
                    {
                        break;
                    }
                    // Steps to the next lower ordinal and wraps from RoyalFlush (0) back to
                    // AcePair (9).
                    nowType = (nowType == enJoppyType.RoyalFlush) ? enJoppyType.AcePair : (nowType - 1);
                }
                if (isShowPair)
                {
                    break;
                }
            }
            // Stops the start row flashes and restores full alpha. The tweens are removed from the
            // flashing list by hand so StopTweens does not kill them again.
            if (this.mJappyTween[1] != null)
            {
                this.mJappyTween[1].Kill(true);
                this.mTextFlashingTweenLst.Remove(this.mJappyTween[1]);
                blindText.color = new Color(blindText.color.r, blindText.color.g, blindText.color.b, 1f);
            }
            if (this.mJappyTween[2] != null)
            {
                this.mJappyTween[2].Kill(true);
                this.mTextFlashingTweenLst.Remove(this.mJappyTween[2]);
                Text blindValueText = blindText.transform.GetChild(0).GetComponent<Text>();
                blindValueText.color = new Color(blindValueText.color.r, blindValueText.color.g, blindValueText.color.b, 1f);
            }
            this.mJappyTween[1] = null;
            this.mJappyTween[2] = null;
            long value = 0L;
            // Payout is shown only when the landing row's value text parses as a number. The count
            // to jappyCount is then written in red on the start row's value text.
            if (long.TryParse(this.mJackPotRoot.transform.GetChild((int) jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out value))
            {
                Text winText = blindText.transform.GetChild(0).GetComponent<Text>();
                winText.color = Color.red;
                this.LetNumberJump(jappyCount, winText, true, false, null, 0f, -1f);
                LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_JIPPY_WIN));
                if (soundAction != null)
                {
                    soundAction();
                }
            }
            // Sent whether or not the payout was shown. If StopJappyTween or StopCor stops the
            // coroutine first, this line is not reached.
            UIGame6Root.GetInstance().SendJackpotEnd();
        }

        /// <summary>
        /// The localized label goes into mTFBetText itself. The number goes into the second Text
        /// under it, because GetComponentsInChildren lists the object's own Text first. A bet of
        /// "5" shows "5X", and null or empty shows "error".
        /// </summary>
        public void SetTFBetValue(string bet)
        {
            this.mTFBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KET_GAME6_TEXT_BET);
            this.mTFBetText.GetComponentsInChildren<Text>()[1].text = string.IsNullOrEmpty(bet) ? "error" : (bet + "X");
        }

        public void SetShadowWin(long winCount)
        {
            UnityEngine.MonoBehaviour.print("shadow bonus win");
            this.SetShadowBonusValue(winCount);
        }

        public void PlayJappyBonus(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            this.PlayJappyBonusAnimation(startType, jappyType, jappyCount, soundAction);
        }

        private void Update()
        {
        }

        /// <summary>
        /// Index 10 is folded onto row 9, since the table only has rows 0 through 9.
        /// </summary>
        public void SetValueRed(int index, long value)
        {
            index = (index == 10) ? 9 : index;
            this.mJappyValueTexts[index].color = Color.red;
            this.SetTextFormat(value, this.mJappyValueTexts[index], true, false, null);
        }

        /// <summary>
        /// Counts targetText from its shown number to targetCount using speeds that rise tenfold
        /// per digit group, and returns the length in seconds. Returns 0 without animating when the
        /// text is not a number. Returns 0 after writing the target when the value already matches.
        /// </summary>
        private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float delay, float duration = -1f)
        {
            float allTime = 0f;
            long curCount = -1L;
            string[] strs = targetText.text.Split(new char[] { ':' });
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out curCount))
            {
                // The schedule depends only on the size of the change, so counting up or down by
                // the same amount takes the same time.
                long diff = (curCount - targetCount) > 0L ? (curCount - targetCount) : (targetCount - curCount);
                List<float> tempList = new List<float>();
                // Splits the difference into segments. Segment i covers step * 10^i units at 100 *
                // 10^i units per second, which takes step / 100 seconds. For 12345 the segments
                // are 345, 200 and 100, so the list is [3.45, 2.0, 1.0]: 345 + 2000 + 10000 units
                // in 6.45 seconds.
                for (; diff > 0L; diff /= 10L)
                {
                    long step = diff % 1000L;
                    if (step < 100L)
                    {
                        // A remainder under 100 is merged into this segment when a thousand or
                        // more remains. 1050 becomes one segment of 10.5 seconds. When less than a
                        // thousand remains the remainder is dropped to 0, so a difference of 50
                        // gives [0, 0], a zero-length tween, and the target is written on
                        // completion.
                        step = (diff >= 1000L) ? (1000L + step) : 0L;
                    }
                    allTime += step / 100f;
                    tempList.Add(step / 100f);
                    diff -= step;
                }
                // The list is empty only when the difference is zero.
                if (tempList.Count <= 0)
                {
                    this.SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    return 0f;
                }
                // The loop sound stops in OnComplete, so it plays for the whole count.
                LMMonoSingleton<SoundManager>.GetInstance().PlayLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CHIPS_MOVETO_TABLE));
                UnityEngine.MonoBehaviour.print("all time is " + allTime);
                if (this.mCountJumpTweenLst == null)
                {
                    this.mCountJumpTweenLst = new List<DG.Tweening.Tween>();
                }
                long nowCurCount = 0L;
                // t runs linearly from 0 to allTime. The setter turns elapsed seconds into units
                // moved by filling segment 0 first and then each later segment at its own scale.
                DG.Tweening.Tween item = DOTween.To(new DG.Tweening.Core.DOSetter<float>(delegate (float t)
                {
                    float remaining = t;
                    if (remaining <= tempList[0])
                    {
                        nowCurCount = (long) (remaining * 100f);
                    }
                    else
                    {
                        remaining -= tempList[0];
                        nowCurCount = (long) (tempList[0] * 100f);
                        int index = 1;
                        // A segment is counted in part while remaining time is smaller than its
                        // length, and in full otherwise. For the list [3.45, 2.0, 1.0] at t =
                        // 4.45, segment 0 gives 345 and one second of segment 1 gives 1000, for
                        // 1345 units.
                        while ((remaining > 0f) && (index < tempList.Count))
                        {
                            float left = tempList[index] - remaining;
                            if (left > 0f)
                            {
                                nowCurCount += (long) ((remaining * Mathf.Pow(10f, index)) * 100f);
                            }
                            else
                            {
                                nowCurCount += (long) ((tempList[index] * Mathf.Pow(10f, index)) * 100f);
                            }
                            remaining -= tempList[index];
                            index++;
                        }
                    }
                    // The units moved are applied in the direction of the target and clamped, so
                    // truncation never overshoots the target.
                    if (curCount > targetCount)
                    {
                        nowCurCount = curCount - nowCurCount;
                        if (nowCurCount < targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }
                    else if (curCount < targetCount)
                    {
                        nowCurCount = curCount + nowCurCount;
                        if (nowCurCount > targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }
                    this.SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, strs);
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }), 0f, allTime, allTime).SetDelay<DG.Tweening.Tweener>(delay).SetEase<DG.Tweening.Tweener>(Ease.Linear).OnComplete(new TweenCallback(delegate
                {
                    this.SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    LMMonoSingleton<SoundManager>.GetInstance().StopLoop();
                }));
                this.mCountJumpTweenLst.Add(item);
            }
            return allTime;
        }

        /// <summary>
        /// Writes the values to the chip count rows in reverse, so [a, b, c] shows c in the first
        /// text and a in the last. No commas are added.
        /// </summary>
        public void SetChipsPrize(params int[] chips)
        {
            int[] localchips = new int[chips.Length];
            for (int i = 0; i < localchips.Length; i++)
            {
                localchips[localchips.Length - 1 - i] = chips[i];
            }
            this.SetChipsShow(localchips, this.mChipsCountTexts, false);
        }

        /// <summary>
        /// Sets the text fully transparent and tweens its alpha to 1 as a yoyo. With isLoop it
        /// repeats forever; otherwise it fades in once. The tween is stored in the flashing list
        /// and returned so callers can keep and stop it.
        /// </summary>
        private DG.Tweening.Tween ControlTextFlashing(Text targetText, bool isLoop = true, float duration = -1f)
        {
            this.mTextFlashingTweenLst = this.mTextFlashingTweenLst ?? new List<DG.Tweening.Tween>();
            duration = (duration == -1f) ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : duration;
            // The original colour is captured before alpha is cleared, so the completion handler
            // restores the same RGB at full alpha.
            Color tempColor = targetText.GetComponent<Text>().color;
            targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0f);
            DG.Tweening.Tween flashTween = null;
            // DOTween never completes an infinite-loop tween on its own. For looping flashes the
            // handler runs only if the tween is completed from outside.
            flashTween = DOTween.ToAlpha(new DG.Tweening.Core.DOGetter<Color>(() => targetText.GetComponent<Text>().color), new DG.Tweening.Core.DOSetter<Color>(newColor => targetText.GetComponent<Text>().color = newColor), 1f, duration).SetLoops<DG.Tweening.Tweener>(isLoop ? -1 : 1, LoopType.Yoyo).OnComplete(new TweenCallback(delegate
            {
                targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f);
                if ((this.mTextFlashingTweenLst != null) && this.mTextFlashingTweenLst.Contains(flashTween))
                {
                    this.mTextFlashingTweenLst.Remove(flashTween);
                    flashTween = null;
                }
            }));
            this.mTextFlashingTweenLst.Add(flashTween);
            return flashTween;
        }

        /// <summary>
        /// Flashes the JP point text and turns the jackpot value at index red. Index 10 is folded
        /// onto row 9.
        /// </summary>
        public void SetJappyValue(int index)
        {
            this.OnlyJPTextFlash();
            index = (index == 10) ? 9 : index;
            this.mJappyValueTexts[index].color = Color.red;
        }

        /// <summary>
        /// Shows value on the card type's jackpot value text in red and flashes that row's label
        /// until stopped.
        /// </summary>
        public void SetCardType(enJoppyType cardType, long value)
        {
            Text component = this.mJackPotRoot.transform.GetChild((int) cardType).GetComponent<Text>();
            this.SetTextFormat(value, this.mJappyValueTexts[(int) cardType], true, false, null);
            this.mJappyValueTexts[(int) cardType].color = Color.red;
            this.ControlTextFlashing(component, true, -1f);
        }

        public void SetCash(long cash, bool isJump)
        {
            this.SetPlayerCash(cash, isJump);
        }

        /// <summary>
        /// Rebuilds the whole panel from a status snapshot without counter animations. The FUL card
        /// is set from 1, which shows "A", and the shadow bonus is cleared.
        /// </summary>
        public void SetChipsInfo(Poker7Proto.SC_SUBS_GAME_STATUS status)
        {
            this.SetTFCrditValue(status.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            this.SetFulShow(1);
            this.SetChipsPrize(status.bBet);
            this.SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
            this.SetShadowBonusValue(0L);
            this.SetCash(status.nowPlayer.allPacketJetton, false);
        }

        /// <summary>
        /// Null or empty shows "error"; otherwise the localized FUL label is followed by a space
        /// and the card.
        /// </summary>
        public void SetTFFulValue(string ful)
        {
            if (!string.IsNullOrEmpty(ful))
            {
                this.mTFFULText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_TEXT_FUL) + " " + ful;
            }
            else
            {
                this.mTFFULText.text = "error";
            }
        }

        /// <summary>
        /// Every row under mJackPotRoot must have a "Mask" child with an Image, or the lookup
        /// fails.
        /// </summary>
        private void HideAllChipsMask()
        {
            for (int i = 0; i < this.mJackPotRoot.transform.childCount; i++)
            {
                this.mJackPotRoot.transform.GetChild(i).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            }
        }

        /// <summary>
        /// -1 and 0 both blank the bonus text.
        /// </summary>
        private void SetBonusText(int bonus, bool isJump, float delay)
        {
            if ((bonus == -1) || (bonus == 0))
            {
                this.mBonusCountText.text = string.Empty;
            }
            else if (isJump)
            {
                // A blank text is seeded with "0" because LetNumberJump needs a number to start
                // from and does nothing when the text does not parse.
                if (this.mBonusCountText.text.CompareTo(string.Empty) == 0)
                {
                    this.mBonusCountText.text = "0";
                }
                this.LetNumberJump(bonus, this.mBonusCountText, false, false, null, delay, -1f);
            }
            else
            {
                this.SetTextFormat(bonus, this.mBonusCountText, false, false, null);
            }
        }

        /// <summary>
        /// Maps the card value modulo 13 to a rank: 1 shows A, 11 J, 12 Q, 0 K, and any other
        /// remainder shows its digits. So 14 shows "A" and 26 shows "K".
        /// </summary>
        public void SetFulShow(int cardValue)
        {
            string ful = (cardValue % 13).ToString();
            switch (ful)
            {
                case "1":
                    ful = "A";
                    break;

                case "11":
                    ful = "J";
                    break;

                case "12":
                    ful = "Q";
                    break;

                case "0":
                    ful = "K";
                    break;
            }
            this.SetTFFulValue(ful);
        }

        /// <summary>
        /// Counter tweens are killed with completion so each writes its final value. Flash tweens
        /// are killed without completion, which skips the handler that removes items from the list
        /// being walked. Both lists are set to null and are created again on next use.
        /// </summary>
        private void StopTweens()
        {
            if (this.mCountJumpTweenLst != null)
            {
                for (int i = 0; i < this.mCountJumpTweenLst.Count; i++)
                {
                    this.mCountJumpTweenLst[i].Kill(true);
                }
                this.mCountJumpTweenLst.Clear();
                this.mCountJumpTweenLst = null;
            }
            if (this.mTextFlashingTweenLst != null)
            {
                for (int j = 0; j < this.mTextFlashingTweenLst.Count; j++)
                {
                    this.mTextFlashingTweenLst[j].Kill(false);
                }
                this.mTextFlashingTweenLst.Clear();
                this.mTextFlashingTweenLst = null;
            }
            this.StopJappyTween();
        }

        /// <summary>
        /// Zero stops the flash and blanks the shadow text. Any other value is written without
        /// commas, and a new flash replaces the previous one.
        /// </summary>
        private void PriSetShadowBonusValue(long value)
        {
            if (value == 0L)
            {
                if (this.mFullWinTween != null)
                {
                    this.mFullWinTween.Kill(false);
                }
                this.mBonusShadowText.text = string.Empty;
            }
            else
            {
                this.mBonusShadowText.text = value + string.Empty;
                if (this.mFullWinTween != null)
                {
                    this.mFullWinTween.Kill(false);
                }
                this.mFullWinTween = this.ControlTextFlashing(this.mBonusShadowText, true, -1f);
            }
        }

        public void SetBonus(int bonus, bool isJump, float delay)
        {
            this.SetBonusText(bonus, isJump, delay);
        }

        private void Start()
        {
        }

        private void DestroyGameObject()
        {
            this.mJackPotRoot = null;
        }

        /// <summary>
        /// Rebuilds "prefix: value" from split text. Prefix pieces are joined without the colons
        /// that separated them, so "CREDIT: 1,200" with value "1,500" becomes "CREDIT: 1,500".
        /// </summary>
        private void SetTargetTextLetfValue(string[] strs, Text targetText, string value)
        {
            if (strs.Length != 1)
            {
                targetText.text = string.Empty;
                for (int i = 0; i < (strs.Length - 1); i++)
                {
                    targetText.text = targetText.text + strs[i];
                }
                targetText.text = targetText.text + ": " + value;
            }
            else
            {
                targetText.text = value;
            }
        }

        /// <summary>
        /// Restores the default colours of the chip rows, the FUL label and the bonus text after
        /// win highlighting.
        /// </summary>
        private void ResetColor()
        {
            for (int i = 0; i < this.mChipsCountTexts.Length; i++)
            {
                this.mChipsCountTexts[i].color = new Color(0f, 0.93333334f, 0f, 1f);
                this.mChipsValueTexts[i].color = new Color(0.9137255f, 0.7019608f, 0.019607844f, 1f);
            }
            this.mTFFULText.color = Color.white;
            this.mBonusCountText.color = Color.red;
        }

        /// <summary>
        /// The localized label is written on mTFCrditText itself and the number on its second Text.
        /// isShow false blanks the number. isJump chooses between the staged OnlyWinTextJump count
        /// and the plain LetNumberJump count.
        /// </summary>
        public void SetTFCrditValue(long credit, bool isJump, bool isShow, bool isAdd = false, float delay = 0f, float duration = -1f, bool isOnlyWinJump = false)
        {
            if (isAdd)
            {
                // With isAdd, credit becomes an increment. A shown "1,200" plus 300 gives a target
                // of 1,500. long.Parse throws if the number text is blank or not a number.
                credit += long.Parse(this.mTFCrditText.GetComponentsInChildren<Text>()[1].text.Replace(",", string.Empty));
            }
            this.mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_TEXT_CRDIT);
            if (isShow)
            {
                if (isJump)
                {
                    if (isOnlyWinJump)
                    {
                        this.OnlyWinTextJump(credit, this.mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, delay, duration);
                    }
                    else
                    {
                        this.LetNumberJump(credit, this.mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, delay, duration);
                    }
                }
                else
                {
                    this.SetTextFormat(credit, this.mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null);
                }
            }
            else
            {
                this.mTFCrditText.GetComponentsInChildren<Text>()[1].text = string.Empty;
            }
        }

        /// <summary>
        /// Counts the jackpot value at index down by winCount, floored at 0, in red, and returns
        /// the count's length. A row showing "5,000" with a win of 2,000 counts to 3,000.
        /// </summary>
        public float SetJappyWin(long winCount, int index)
        {
            long value = long.Parse(this.mJappyValueTexts[index].text.Replace(",", string.Empty));
            value = ((value - winCount) < 0L) ? 0L : (value - winCount);
            this.mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_TEXT_CRDIT);
            this.mJappyValueTexts[index].color = Color.red;
            return this.OnlyWinTextJump(value, this.mJappyValueTexts[index], true, false, null, 0f, -1f);
        }

        /// <summary>
        /// Negative cash is shown as 0. The plain path writes the "CASH: " prefix that the jump
        /// path needs, because LetNumberJump keeps the text before the colon.
        /// </summary>
        private void SetPlayerCash(long cash, bool isJump)
        {
            cash = (cash > 0L) ? cash : 0L;
            if (isJump)
            {
                this.LetNumberJump(cash, this.mCashText, true, false, null, 0f, -1f);
            }
            else
            {
                this.mCashText.text = "CASH: " + TextUtility.FormatNumber(cash);
            }
        }

        public void HideCash()
        {
            this.mCashText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Uses slot 0 so StopJappyTween can stop the JP flash with the other jackpot tweens.
        /// </summary>
        private void OnlyJPTextFlash()
        {
            this.mJappyTween = this.mJappyTween ?? new DG.Tweening.Tween[5];
            this.mJappyTween[0] = this.ControlTextFlashing(this.mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }

        /// <summary>
        /// Writes winCount, then reads it back, so the count-down target is winCount - winCount =
        /// 0. The bonus counts from winCount to 0 while the credit rises by winCount on the same
        /// schedule.
        /// </summary>
        public float EndFullWIn(long winCount)
        {
            this.SetTextFormat(winCount, this.mBonusCountText, true, false, null);
            float time = 0f;
            this.ControlTextFlashing(this.mBonusCountText, true, -1f);
            long value = long.Parse(this.mBonusCountText.text.Replace(",", string.Empty));
            value = ((value - winCount) < 0L) ? 0L : (value - winCount);
            time = this.OnlyWinTextJump(value, this.mBonusCountText, true, false, null, 0f, -1f);
            this.SetTFCrditValue(winCount, true, true, true, 0f, time, true);
            return time;
        }

        /// <summary>
        /// Shows winCount as the shadow bonus and counts it to 0 while the credit rises by
        /// winCount. A winCount of 0 blanks the text, the parse fails, and both counts finish at
        /// once.
        /// </summary>
        public float EndShadowWin(long winCount)
        {
            float time = 0f;
            this.SetShadowBonusValue(winCount);
            time = this.OnlyWinTextJump(0L, this.mBonusShadowText, false, false, null, 0f, -1f);
            this.SetTFCrditValue(winCount, true, true, true, 0f, time, true);
            return time;
        }

        /// <summary>
        /// Counts the bonus text down by winCount, floored at 0, after a one-second delay. The
        /// duration is not returned.
        /// </summary>
        public void SetFulWinAni(long winCount)
        {
            long value = long.Parse(this.mBonusCountText.text.Replace(",", string.Empty));
            value = ((value - winCount) < 0L) ? 0L : (value - winCount);
            this.OnlyWinTextJump(value, this.mBonusCountText, true, false, null, 1f, -1f);
        }

        /// <summary>
        /// Animated form of SetJappyText: row i counts to values[10 - i], and values[0] is not
        /// shown. Value colours alternate, but the row label colours are left unchanged.
        /// </summary>
        private void SetJappyTextWithAni(int[] values)
        {
            for (int i = 0; i < this.mJappyValueTexts.Length; i++)
            {
                if ((i % 2) == 0)
                {
                    this.mJappyValueTexts[i].color = this.TextColor_Yellow;
                }
                else
                {
                    this.mJappyValueTexts[i].color = Color.white;
                }
            }
            this.LetNumberJump(values[10], this.mJappyValueTexts[0], true, false, null, 0f, -1f);
            this.LetNumberJump(values[9], this.mJappyValueTexts[1], true, false, null, 0f, -1f);
            this.LetNumberJump(values[8], this.mJappyValueTexts[2], true, false, null, 0f, -1f);
            this.LetNumberJump(values[7], this.mJappyValueTexts[3], true, false, null, 0f, -1f);
            this.LetNumberJump(values[6], this.mJappyValueTexts[4], true, false, null, 0f, -1f);
            this.LetNumberJump(values[5], this.mJappyValueTexts[5], true, false, null, 0f, -1f);
            this.LetNumberJump(values[4], this.mJappyValueTexts[6], true, false, null, 0f, -1f);
            this.LetNumberJump(values[3], this.mJappyValueTexts[7], true, false, null, 0f, -1f);
            this.LetNumberJump(values[2], this.mJappyValueTexts[8], true, false, null, 0f, -1f);
            this.LetNumberJump(values[1], this.mJappyValueTexts[9], true, false, null, 0f, -1f);
        }

        /// <summary>
        /// Counts the chip row at index down by winCount, floored at 0, and returns the count's
        /// length. The chip counts are written without commas, and any commas are stripped before
        /// parsing.
        /// </summary>
        public float SetChipsPrizeWin(long winCount, int index)
        {
            long value = long.Parse(this.mChipsCountTexts[index].text.Replace(",", string.Empty));
            value = ((value - winCount) < 0L) ? 0L : (value - winCount);
            this.mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_TEXT_CRDIT);
            return this.OnlyWinTextJump(value, this.mChipsCountTexts[index], true, false, null, 0f, -1f);
        }

        public void SetJappyValue(params int[] jappyValue)
        {
            this.SetJappyText(jappyValue);
        }

        /// <summary>
        /// Unlike StopJappyTween, this also stops the full-win coroutine and sets each handle to
        /// null.
        /// </summary>
        private void StopCor()
        {
            if (this.mJappyAniCor != null)
            {
                base.StopCoroutine(this.mJappyAniCor);
                this.mJappyAniCor = null;
            }
            if (this.mJpTextAniCor != null)
            {
                base.StopCoroutine(this.mJpTextAniCor);
                this.mJpTextAniCor = null;
            }
            if (this.FullAniCor != null)
            {
                base.StopCoroutine(this.FullAniCor);
                this.FullAniCor = null;
            }
        }

        public void SetShadowBonusValue(long value)
        {
            this.PriSetShadowBonusValue(value);
        }

        /// <summary>
        /// Highlights the won row without counting. Card types that map outside rows 0 through 9
        /// are ignored.
        /// </summary>
        public void SetOnlyWin(long winCount, int cardType)
        {
            if (((10 - cardType) >= 0) && ((10 - cardType) <= 9))
            {
                this.SetCardType((enJoppyType) (10 - cardType), winCount);
            }
        }

        /// <summary>
        /// The bonus is the bet total times ten. For bets [10, 20, 30] the bonus is 600 and the
        /// jackpot multiplier is 30 × 3 = 90. In the betting states betLists must not be null,
        /// since its length is read. Any other state shows base payouts ×1, blank bet values and a
        /// blank bonus.
        /// </summary>
        public void SetChipsCount(Game6State gameState, bool isJump, int[] betLists)
        {
            int totalBet = 0;
            int lastBet = 0;
            if (betLists != null)
            {
                for (int i = 0; i < betLists.Length; i++)
                {
                    totalBet += betLists[i];
                    lastBet = betLists[i];
                }
            }
            // Scaling is applied after the loop, so a null list still gives 0.
            totalBet *= 10;
            switch (gameState)
            {
                case Game6State.enGameState_sendCard_1:
                case Game6State.enGameState_waitBet_2:
                    this.SetChipsShow(betLists, this.mChipsValueTexts, true);
                    this.SetBonus(totalBet, isJump, 0f);
                    this.SetJappyValue(betLists.Length, enJoppyType.FourOfKind, isJump, lastBet);
                    break;

                case Game6State.enGameState_sendCard_2:
                case Game6State.enGameState_waitBet_3:
                    this.SetChipsShow(betLists, this.mChipsValueTexts, true);
                    this.SetBonus(totalBet, isJump, 0f);
                    this.SetJappyValue(betLists.Length, enJoppyType.FullHouse, isJump, lastBet);
                    break;

                case Game6State.enGameState_sendCard_3:
                case Game6State.enGameState_waitBet_4:
                    this.SetChipsShow(betLists, this.mChipsValueTexts, true);
                    this.SetBonus(totalBet, isJump, 0f);
                    this.SetJappyValue(betLists.Length, enJoppyType.FullHouse, isJump, lastBet);
                    break;

                case Game6State.enGameState_sendCard_4:
                case Game6State.enGameState_waitCompareCard:
                    this.SetChipsShow(betLists, this.mChipsValueTexts, true);
                    this.SetBonus(totalBet, isJump, 0f);
                    this.SetJappyValue(betLists.Length, enJoppyType.FullHouse, isJump, lastBet);
                    break;

                default:
                    this.SetJappyValue(-1, enJoppyType.FullHouse, isJump, 1);
                    this.SetChipsShow(betLists, this.mChipsValueTexts, true);
                    this.SetBonus(-1, false, 0f);
                    break;
            }
        }

        /// <summary>
        /// Coroutines stop before tweens so a running jackpot walk cannot light rows after they are
        /// cleared. ResetColor runs last so the default colours win over any red left from earlier
        /// wins.
        /// </summary>
        public void Init(bool isResetChips = true)
        {
            this.mCurBonusCount = 0;
            this.mDefaultBlind = 0;
            this.StopCor();
            this.StopTweens();
            this.HideAllChipsMask();
            this.mJappyPointText.color = new Color(this.mJappyPointText.color.r, this.mJappyPointText.color.g, this.mJappyPointText.color.b, 0f);
            if (isResetChips)
            {
                // The noStart state with a null list shows base payouts and blanks the bet values
                // and bonus.
                this.SetChipsCount(Game6State.enGameState_noStart, false, null);
            }
            this.ResetColor();
        }

        /// <summary>
        /// Copies the landing row's jackpot value onto the start row and shows jappyCount there in
        /// red. It lights and flashes the landing row and, if the start row's value parses, counts
        /// the start value down and the credit up by jappyCount. Returns the count's length, or 0
        /// if the parse fails.
        /// </summary>
        public float EndJappyWin(enJoppyType startType, enJoppyType jappyType, long jappyCount)
        {
            float time = 0f;
            Text startText = this.mJackPotRoot.transform.GetChild((int) startType).GetComponent<Text>();
            Text jappyText = this.mJackPotRoot.transform.GetChild((int) jappyType).GetComponent<Text>();
            this.mJappyValueTexts[(int) startType].text = this.mJappyValueTexts[(int) jappyType].text;
            this.mJappyValueTexts[(int) startType].color = Color.red;
            this.mJackPotRoot.transform.GetChild((int) jappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            this.ControlTextFlashing(jappyText, true, -1f);
            this.SetTextFormat(jappyCount, this.mJappyValueTexts[(int) startType], true, false, null);
            long result = jappyCount;
            if (long.TryParse(this.mJackPotRoot.transform.GetChild((int) startType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out result))
            {
                Text textColor = startText.transform.GetChild(0).GetComponent<Text>();
                Color originalTextColor = textColor.color;
                textColor.color = Color.red;
                // The count-down target is the parsed value minus jappyCount, floored at 0.
                time = this.OnlyWinTextJump((result > jappyCount) ? (result - jappyCount) : 0L, this.mJappyValueTexts[(int) startType], true, false, null, 0f, -1f);
                this.SetTFCrditValue(jappyCount, true, true, true, 0f, time, true);
                textColor.color = originalTextColor;
            }
            return time;
        }

        /// <summary>
        /// Same highlight as EndMurinWin without the count-down or credit change.
        /// </summary>
        public void SetMurinWin(long winCount, int cardType, long betCount)
        {
            UnityEngine.MonoBehaviour.print("murni win" + winCount);
            long value = long.Parse(this.mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (value == (betCount / 2L))
            {
                this.mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            this.ControlTextFlashing(this.mChipsCountTexts[10 - cardType], true, -1f);
        }

        private void ControlImageFlashing(GameObject target, bool isHide = false)
        {
            this.mImgFlashingTweenLst = this.mImgFlashingTweenLst ?? new List<DG.Tweening.Tween>();
            Image targetImg = target.transform.Find("Mask").GetComponent<Image>();
            targetImg.enabled = true;
            Color color = targetImg.color;
            targetImg.color = new Color(color.r, color.g, color.b, 0f);
            DG.Tweening.Tween tempTween = null;
            tempTween = DOTween.ToAlpha(new DG.Tweening.Core.DOGetter<Color>(() => targetImg.color), new DG.Tweening.Core.DOSetter<Color>(newColor => targetImg.color = newColor), 1f, UIGame6Config.TWEEN_FLASHING_TIME_IMG).SetLoops<DG.Tweening.Tweener>(isHide ? 2 : 3, LoopType.Yoyo).OnKill(new TweenCallback(delegate
            {
                targetImg.color = new Color(targetImg.color.r, targetImg.color.g, targetImg.color.b, isHide ? 0 : 1);
                this.mImgFlashingTweenLst.Remove(tempTween);
                tempTween = null;
            }));
        }

        /// <summary>
        /// Jackpot values are UIGame6Root's base payouts times lastBet × betCount, or times 1 when
        /// betCount is -1. With a base of 50, three bets and a last bet of 30, the row shows 4,500.
        /// </summary>
        public void SetJappyValue(int betCount, enJoppyType cardType, bool isJump, int lastBet)
        {
            int[] values = new int[UIGame6Root.GetInstance().GetJappyBasePayout().Length];
            int multiple = (betCount == -1) ? 1 : (lastBet * betCount);
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = UIGame6Root.GetInstance().GetJappyBasePayout()[i] * multiple;
            }
            if (isJump)
            {
                this.SetJappyTextWithAni(values);
            }
            else
            {
                this.SetJappyText(values);
            }
        }

        /// <summary>
        /// Row i shows values[10 - i], so values[0] is never displayed. Rows alternate between
        /// yellow and white for both the label and the value. mJackPotRoot needs at least as many
        /// children as mJappyValueTexts.
        /// </summary>
        private void SetJappyText(int[] values)
        {
            this.mJappyValueTexts[0].text = TextUtility.FormatNumber(values[10]);
            this.mJappyValueTexts[1].text = TextUtility.FormatNumber(values[9]);
            this.mJappyValueTexts[2].text = TextUtility.FormatNumber(values[8]);
            this.mJappyValueTexts[3].text = TextUtility.FormatNumber(values[7]);
            this.mJappyValueTexts[4].text = TextUtility.FormatNumber(values[6]);
            this.mJappyValueTexts[5].text = TextUtility.FormatNumber(values[5]);
            this.mJappyValueTexts[6].text = TextUtility.FormatNumber(values[4]);
            this.mJappyValueTexts[7].text = TextUtility.FormatNumber(values[3]);
            this.mJappyValueTexts[8].text = TextUtility.FormatNumber(values[2]);
            this.mJappyValueTexts[9].text = TextUtility.FormatNumber(values[1]);
            for (int i = 0; i < this.mJappyValueTexts.Length; i++)
            {
                if ((i % 2) == 0)
                {
                    this.mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = this.TextColor_Yellow;
                    this.mJappyValueTexts[i].color = this.TextColor_Yellow;
                }
                else
                {
                    this.mJappyValueTexts[i].color = Color.white;
                    this.mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = Color.white;
                }
            }
        }

        /// <summary>
        /// Tweens are stopped before references are cleared because StopJappyTween uses
        /// mJackPotRoot and mJappyPointText.
        /// </summary>
        private void OnDestroy()
        {
            this.StopTweens();
            this.DestroyText();
            this.DestroyGameObject();
            this.StopCor();
        }

        /// <summary>
        /// A null array blanks every text. Texts past the end of values are blanked, and extra
        /// values are ignored.
        /// </summary>
        private void SetChipsShow(int[] values, Text[] texts, bool isAddComma)
        {
            if (values == null)
            {
                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i].text = string.Empty;
                }
            }
            else
            {
                for (int j = 0; j < texts.Length; j++)
                {
                    if (j < values.Length)
                    {
                        this.SetTextFormat(values[j], texts[j], isAddComma, false, null);
                    }
                    else
                    {
                        texts[j].text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Ordinals match the child order of mJackPotRoot and the indices of mJappyValueTexts. A
        /// server card type c maps to ordinal 10 - c, and the jackpot highlight walks ordinals
        /// downward with a wrap from 0 to 9.
        /// </summary>
        public enum enJoppyType
        {
            RoyalFlush,
            FiveOfKind,
            StraightFlush,
            FourOfKind,
            FullHouse,
            Flush,
            Straight,
            ThreeOfKind,
            TwoPair,
            AcePair
        }
    }
}
