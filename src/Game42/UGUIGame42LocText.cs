/*
 * Shows a localized Game42 string in the Text component on the same GameObject and re-renders it
 * when the language changes. Awake ensures Game42LocManager exists, creating it and calling Init
 * if needed, then subscribes to event 5 on GlobalEventNotify; OnDestroy unsubscribes. Every
 * refresh reads locID when it is positive and falls back to locType otherwise, then converts a few
 * markup tokens before writing the text. Enabling the object, the language event and each setter
 * all lead to the same refresh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    public class UGUIGame42LocText : MonoBehaviour
    {
        /// <summary>
        /// Takes priority over locType whenever it is above 0. All the setters write here, never to
        /// locType.
        /// </summary>
        public int locID;

        /// <summary>
        /// Used only when locID is 0 or negative.
        /// </summary>
        public Game42TextKey locType;

        /// <summary>
        /// Stores the key in locID. A key whose value is 0 gives locID 0, so the serialized locType
        /// is shown instead.
        /// </summary>
        public void SetType(Game42TextKey type)
        {
            this.locID = (int)type;
            this.RefreshText();
        }

        /// <summary>
        /// Does the same refresh as OnLanguageChanged. Awake and Register subscribe
        /// OnLanguageChanged, not this method.
        /// </summary>
        private void HandleLanguageChanged(int eventId, object data)
        {
            this.RefreshText();
        }

        /// <summary>
        /// Does the same lookup and token replacement as RefreshText.
        /// </summary>
        public void UpdateText()
        {
            string text = string.Empty;
            if (this.locID > 0)
            {
                text = LMMonoSingleton<Game42LocManager>.GetInstance().GetLocalizedText((Game42TextKey)this.locID);
            }
            else
            {
                text = LMMonoSingleton<Game42LocManager>.GetInstance().GetLocalizedText(this.locType);
            }

            if (text != null && text.Length > 0)
            {
                text = text.Replace("<br>", "\n");
                text = text.Replace("{CM}", ",");
                text = text.Replace("<t>", "    ");
                if (base.GetComponent<Text>() != null)
                {
                    base.GetComponent<Text>().text = text;
                }
                else
                {
                    UnityEngine.Debug.Log("-------------loc error---------" + base.gameObject.name);
                }
            }
            else if (base.GetComponent<Text>() != null)
            {
                base.GetComponent<Text>().text = string.Empty;
            }
        }

        /// <summary>
        /// Any id of 0 or below makes the next refresh use locType.
        /// </summary>
        public void SetId(int id)
        {
            this.locID = id;
            this.RefreshText();
        }

        /// <summary>
        /// GetInstanceWithoutCreate keeps teardown from creating a notifier. The new delegate wraps
        /// the same instance method as the one added in Awake, so under C# delegate equality the
        /// two are equal.
        /// </summary>
        private void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventLis(5, new GlobalEventHandler(this.OnLanguageChanged));
            }
        }

        /// <summary>
        /// Handler for event 5. It ignores both eventId and data.
        /// </summary>
        private void OnLanguageChanged(int eventId, object data)
        {
            this.RefreshText();
        }

        /// <summary>
        /// Same as SetId.
        /// </summary>
        public void ApplyId(int id)
        {
            this.locID = id;
            this.RefreshText();
        }

        /// <summary>
        /// Repeats the manager check and the subscription that Awake performs.
        /// </summary>
        private void Register()
        {
            if (LMMonoSingleton<Game42LocManager>.GetInstanceWithoutCreate() == null)
            {
                LMMonoSingleton<Game42LocManager>.GetInstance().Init();
            }

            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventLis(5, new GlobalEventHandler(this.OnLanguageChanged));
        }

        /// <summary>
        /// Looks up the text, then replaces "&lt;br&gt;" with a newline, "{CM}" with a comma and
        /// "&lt;t&gt;" with four spaces. For example, "A&lt;br&gt;B{CM}C" becomes "A", a newline,
        /// then "B,C". A null or empty result clears the Text. If the GameObject has no Text
        /// component, the method logs its name instead of writing anything.
        /// </summary>
        public void RefreshText()
        {
            string text = string.Empty;
            if (this.locID > 0)
            {
                text = LMMonoSingleton<Game42LocManager>.GetInstance().GetLocalizedText((Game42TextKey)this.locID);
            }
            else
            {
                text = LMMonoSingleton<Game42LocManager>.GetInstance().GetLocalizedText(this.locType);
            }

            if (text != null && text.Length > 0)
            {
                text = text.Replace("<br>", "\n");
                text = text.Replace("{CM}", ",");
                text = text.Replace("<t>", "    ");
                if (base.GetComponent<Text>() != null)
                {
                    base.GetComponent<Text>().text = text;
                }
                else
                {
                    UnityEngine.Debug.Log("-------------loc error---------" + base.gameObject.name);
                }
            }
            else if (base.GetComponent<Text>() != null)
            {
                base.GetComponent<Text>().text = string.Empty;
            }
        }

        /// <summary>
        /// Refreshes each time the object is enabled, so it shows the current language and key.
        /// </summary>
        private void OnEnable()
        {
            this.RefreshText();
        }

        /// <summary>
        /// Same refresh with no arguments.
        /// </summary>
        private void OnRefresh()
        {
            this.RefreshText();
        }

        /// <summary>
        /// Same removal as OnDestroy.
        /// </summary>
        private void Unregister()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventLis(5, new GlobalEventHandler(this.OnLanguageChanged));
            }
        }

        /// <summary>
        /// Same as SetType: writes locID, not locType.
        /// </summary>
        public void ApplyType(Game42TextKey type)
        {
            this.locID = (int)type;
            this.RefreshText();
        }

        /// <summary>
        /// Init runs only when this call creates the manager. A manager that already exists keeps
        /// whatever tables it has loaded.
        /// </summary>
        private void Awake()
        {
            if (LMMonoSingleton<Game42LocManager>.GetInstanceWithoutCreate() == null)
            {
                LMMonoSingleton<Game42LocManager>.GetInstance().Init();
            }

            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventLis(5, new GlobalEventHandler(this.OnLanguageChanged));
        }
    }
}
