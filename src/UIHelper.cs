/*
 * Static helpers for UGUI Text and windows. They set a Text's content and then shrink its font
 * until it fits, tween a displayed number with DOTween, map room types to localized names through
 * LocManager, convert milliseconds to seconds, and open one of two bank windows depending on app
 * identifier and platform. Most helpers come in pairs with identical bodies, one of which is
 * sometimes declared as an extension method on Text.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

internal static class UIHelper
{
    /// <summary>
    /// Opens the vertical bank page unless the identifier equals NORMAL_APP_LIVE_ID and the app is
    /// not the Windows player; in that case it opens the live bank page. If the window or its
    /// component is missing, nothing further happens.
    /// </summary>
    internal static void OpenBankPage(bool refresh)
    {
        // An app with the live identifier running as the Windows player still gets the vertical
        // page.
        bool flag = Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer;
        if (flag)
        {
            GameObject gameObject = UIManager.ShowWindow(UIManager.GetBankPageName(), false);
            bool flag2 = gameObject != null;
            if (flag2)
            {
                UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
                bool flag3 = component != null;
                if (flag3)
                {
                    component.OpenBankPage(refresh, true, string.Empty, false);
                }
            }
        }
        else
        {
            GameObject gameObject2 = UIManager.ShowWindow(UIManager.GetLiveBankPageName(), false);
            bool flag4 = gameObject2 != null;
            if (flag4)
            {
                UIBankGartaroPage component2 = gameObject2.GetComponent<UIBankGartaroPage>();
                bool flag5 = component2 != null;
                if (flag5)
                {
                    component2.OpenBankPage(refresh, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Sets fontSize, then decreases it by one while the preferred width or height exceeds the
    /// rect's sizeDelta, and returns how much it shrank. For example, 26 that first fits at 22
    /// returns 4. If nothing fits, the loop stops at 4, because the break comes after the size
    /// drops below 5. sizeDelta equals the rect's size only for non-stretched anchors.
    /// </summary>
    internal static int FitFontSize(Text text, int fontSize)
    {
        text.fontSize = fontSize;
        while (text.rectTransform.sizeDelta.x < text.preferredWidth || text.rectTransform.sizeDelta.y < text.preferredHeight)
        {
            text.fontSize--;
            bool flag = text.fontSize < 5;
            if (flag)
            {
                break;
            }
        }
        return fontSize - text.fontSize;
    }

    /// <summary>
    /// Room types outside the five cases return an empty string.
    /// </summary>
    internal static string GetRoomTypeName(enRoomType roomType)
    {
        string result = string.Empty;
        switch (roomType)
        {
            case enRoomType.enRoomType_Smallest:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;

            case enRoomType.enRoomType_Small:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_SAMLL);
                break;

            case enRoomType.enRoomType_Medium:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;

            case enRoomType.enRoomType_Large:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_LARGE);
                break;

            case enRoomType.enRoomType_VIP:
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return result;
    }

    /// <summary>
    /// formatted selects the TextUtility.FormatNumber form, otherwise plain digits. The font is
    /// then refit from fontSize, so the final size depends on the text length.
    /// </summary>
    internal static Text SetNumber(Text text, long value, bool formatted, int fontSize = 26)
    {
        if (formatted)
        {
            text.text = TextUtility.FormatNumber(value);
        }
        else
        {
            text.text = value.ToString();
        }

        FitFontSize(text, fontSize);
        // Returns the same Text so calls can be chained.
        return text;
    }

    internal static readonly float SpacingValue = 40f;

    internal static readonly int SizeValue = 190;

    /// <summary>
    /// Same as SetText, but not declared as an extension.
    /// </summary>
    internal static Text SetLabel(Text text, string value, int fontSize = 26)
    {
        text.text = value;
        FitFontSize(text, fontSize);
        return text;
    }

    /// <summary>
    /// Carries the target and format into the tween callbacks. The value field holds the starting
    /// number for the getter, and SetValue never updates it.
    /// </summary>
    private sealed class NumberTweenState
    {
        internal long value;

        internal bool formatted;

        internal Text target;

        internal long GetValue()
        {
            return this.value;
        }

        /// <summary>
        /// DOTween setter. It only writes the text and does not refit the font during the tween.
        /// </summary>
        internal void SetValue(long newValue)
        {
            if (this.formatted)
            {
                this.target.text = TextUtility.FormatNumber(newValue);
            }
            else
            {
                this.target.text = newValue.ToString();
            }
        }

        /// <summary>
        /// Same as SetValue.
        /// </summary>
        internal void ApplyValue(long newValue)
        {
            if (this.formatted)
            {
                this.target.text = TextUtility.FormatNumber(newValue);
            }
            else
            {
                this.target.text = newValue.ToString();
            }
        }

        /// <summary>
        /// Same as GetValue.
        /// </summary>
        internal long ReadValue()
        {
            return this.value;
        }
    }

    /// <summary>
    /// A 0.25-second DOTween tween from the first value to the second, written through the setter
    /// on every update. The returned Tweener lets the caller chain settings or kill the tween.
    /// </summary>
    internal static Tweener TweenNumber(this Text text, long from, long to, bool formatted)
    {
        UIHelper.NumberTweenState state = new UIHelper.NumberTweenState();
        state.value = from;
        state.formatted = formatted;
        state.target = text;
        Tweener result = DOTween.To(new DOGetter<long>(state.GetValue), new DOSetter<long>(state.SetValue), to, 0.25f);
        return result;
    }

    /// <summary>
    /// Floating-point division, so 1500 gives 1.5 rather than a truncated 1.
    /// </summary>
    internal static float ToSeconds(int milliseconds)
    {
        return milliseconds / 1000f;
    }

    /// <summary>
    /// Same as ToSeconds.
    /// </summary>
    internal static float MillisecondsToSeconds(int milliseconds)
    {
        return milliseconds / 1000f;
    }

    /// <summary>
    /// Extension form of SetNumber. UIRoomGaplePageItem uses it with starting sizes 22 and 20.
    /// </summary>
    internal static Text SetNumberText(this Text text, long value, bool formatted, int fontSize = 26)
    {
        if (formatted)
        {
            text.text = TextUtility.FormatNumber(value);
        }
        else
        {
            text.text = value.ToString();
        }

        FitFontSize(text, fontSize);
        return text;
    }

    /// <summary>
    /// Extension form of SetLabel. The font is refit from fontSize on every call.
    /// </summary>
    internal static Text SetText(this Text text, string value, int fontSize = 26)
    {
        text.text = value;
        FitFontSize(text, fontSize);
        return text;
    }

    /// <summary>
    /// Same as TweenNumber, but not declared as an extension.
    /// </summary>
    internal static Tweener AnimateNumber(Text text, long from, long to, bool formatted)
    {
        UIHelper.NumberTweenState state = new UIHelper.NumberTweenState();
        state.value = from;
        state.formatted = formatted;
        state.target = text;
        Tweener result = DOTween.To(new DOGetter<long>(state.GetValue), new DOSetter<long>(state.SetValue), to, 0.25f);
        return result;
    }

    /// <summary>
    /// Same mapping as GetRoomTypeName.
    /// </summary>
    internal static string GetRoomTypeText(enRoomType roomType)
    {
        string name = string.Empty;
        switch (roomType)
        {
            case enRoomType.enRoomType_Smallest:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;

            case enRoomType.enRoomType_Small:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_SAMLL);
                break;

            case enRoomType.enRoomType_Medium:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;

            case enRoomType.enRoomType_Large:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_LARGE);
                break;

            case enRoomType.enRoomType_VIP:
                name = LMMonoSingleton<LocManager>.GetInstance().GetText(CommonTextKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return name;
    }

    /// <summary>
    /// Same choice and calls as OpenBankPage.
    /// </summary>
    internal static void ShowBankPage(bool refresh)
    {
        bool flag = Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer;
        if (flag)
        {
            GameObject gameObject = UIManager.ShowWindow(UIManager.GetBankPageName(), false);
            bool flag2 = gameObject != null;
            if (flag2)
            {
                UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
                bool flag3 = component != null;
                if (flag3)
                {
                    component.OpenBankPage(refresh, true, string.Empty, false);
                }
            }
        }
        else
        {
            GameObject gameObject2 = UIManager.ShowWindow(UIManager.GetLiveBankPageName(), false);
            bool flag4 = gameObject2 != null;
            if (flag4)
            {
                UIBankGartaroPage component2 = gameObject2.GetComponent<UIBankGartaroPage>();
                bool flag5 = component2 != null;
                if (flag5)
                {
                    component2.OpenBankPage(refresh, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Same loop and result as FitFontSize.
    /// </summary>
    internal static int ShrinkFontToFit(Text text, int fontSize)
    {
        text.fontSize = fontSize;
        while (text.rectTransform.sizeDelta.x < text.preferredWidth || text.rectTransform.sizeDelta.y < text.preferredHeight)
        {
            text.fontSize--;
            bool flag = text.fontSize < 5;
            if (flag)
            {
                break;
            }
        }
        return fontSize - text.fontSize;
    }
}
