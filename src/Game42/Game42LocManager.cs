/*
 * Loads a sound table and a language table through GameRes and answers lookups against them. Init
 * or LoadTables fills both lists by loading each table and then reading its rows. Text lookups
 * search the language rows for a matching mID and return the column for the language LocManager
 * reports. Sound lookups use the key's integer value directly as a row index. Before any load,
 * both lists are empty, so text lookups return null and sound lookups return "xx".
 */
using System;
using System.Collections.Generic;

namespace Game42
{
    public class Game42LocManager : LMMonoSingleton<Game42LocManager>
    {
        /// <summary>
        /// Indexed by the integer value of Game42SoundKey, so row order matters: key value 3 reads
        /// the fourth row.
        /// </summary>
        private List<LMGame.Sound_GapleItem> soundItems = new List<LMGame.Sound_GapleItem>();

        /// <summary>
        /// Searched by mID, so row order does not matter; if two rows share an mID, the first one
        /// wins.
        /// </summary>
        private List<LMGame.Language_GapleItem> languageItems = new List<LMGame.Language_GapleItem>();

        /// <summary>
        /// Returns null in three cases: the list is empty, no row has mID equal to the key, or the
        /// current language is not EN, TH or IN.
        /// </summary>
        public string GetText(Game42TextKey type)
        {
            LanguageType language = LMMonoSingleton<LocManager>.GetInstance().GetLanguage();
            if (this.languageItems != null && this.languageItems.Count != 0)
            {
                // Linear search over every row on each call; FindIndex returns -1 when nothing
                // matches.
                int index = this.languageItems.FindIndex(delegate (LMGame.Language_GapleItem item)
                {
                    return item.mID == (int)type;
                });
                if (index != -1)
                {
                    // Any other LanguageType value falls out of the switch to the null return
                    // below.
                    switch (language)
                    {
                        case LanguageType.KEY_EN:
                            return this.languageItems[index].enValue;

                        case LanguageType.KEY_TH:
                            return this.languageItems[index].thValue;

                        case LanguageType.KEY_IN:
                            return this.languageItems[index].inValue;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The key's value is the row index. With 5 rows, key values 0 to 4 return a name and 5 or
        /// more return "xx".
        /// </summary>
        internal string GetSoundName(Game42SoundKey sound)
        {
            if ((int)sound < this.soundItems.Count)
            {
                return this.soundItems[(int)sound].mSoundName;
            }

            return "xx";
        }

        /// <summary>
        /// Has no body, so calling it does not clear or reload either list.
        /// </summary>
        internal void Release()
        {
        }

        /// <summary>
        /// Uses the same lookup as GetText. This is the method UGUIGame42LocText calls for every
        /// refresh.
        /// </summary>
        public string GetLocalizedText(Game42TextKey type)
        {
            LanguageType language = LMMonoSingleton<LocManager>.GetInstance().GetLanguage();
            if (this.languageItems != null && this.languageItems.Count != 0)
            {
                int index = this.languageItems.FindIndex(delegate (LMGame.Language_GapleItem item)
                {
                    return item.mID == (int)type;
                });

                if (index != -1)
                {
                    switch (language)
                    {
                        case LanguageType.KEY_EN:
                            return this.languageItems[index].enValue;

                        case LanguageType.KEY_TH:
                            return this.languageItems[index].thValue;

                        case LanguageType.KEY_IN:
                            return this.languageItems[index].inValue;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Each LoadTable call loads one table and the following GetRows call returns its rows. The
        /// load must come before the read, and each pair must stay together.
        /// </summary>
        internal void LoadTables()
        {
            LMMonoSingleton<GameRes>.GetInstance().LoadTable<LMGame.Sound_Gaple, LMGame.Sound_GapleItem>("GapleSound", false, false);
            this.soundItems = LMMonoSingleton<GameRes>.GetInstance().GetRows<LMGame.Sound_GapleItem>();
            LMMonoSingleton<GameRes>.GetInstance().LoadTable<LMGame.Language_Gaple, LMGame.Language_GapleItem>("Language_gaple", false, false);
            this.languageItems = LMMonoSingleton<GameRes>.GetInstance().GetRows<LMGame.Language_GapleItem>();
        }

        /// <summary>
        /// Returns exactly what GetSoundName returns for the same key.
        /// </summary>
        internal string FindSoundName(Game42SoundKey sound)
        {
            if ((int)sound < this.soundItems.Count)
            {
                return this.soundItems[(int)sound].mSoundName;
            }

            return "xx";
        }

        /// <summary>
        /// Runs the same four steps as LoadTables. UGUIGame42LocText calls it when it has to create
        /// the manager itself.
        /// </summary>
        internal void Init()
        {
            LMMonoSingleton<GameRes>.GetInstance().LoadTable<LMGame.Sound_Gaple, LMGame.Sound_GapleItem>("GapleSound", false, false);
            this.soundItems = LMMonoSingleton<GameRes>.GetInstance().GetRows<LMGame.Sound_GapleItem>();
            LMMonoSingleton<GameRes>.GetInstance().LoadTable<LMGame.Language_Gaple, LMGame.Language_GapleItem>("Language_gaple", false, false);
            this.languageItems = LMMonoSingleton<GameRes>.GetInstance().GetRows<LMGame.Language_GapleItem>();
        }

        /// <summary>
        /// Has no body, so the loaded lists stay in place after it is called.
        /// </summary>
        internal void Shutdown()
        {
        }
    }

}
