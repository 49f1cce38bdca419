/*
 * Keeps the one-day unlock of extra words in PlayerPrefs and picks a matched word pair for a
 * round. The unlock flag is stored as an int, and the unlock and auto-lock times as tick-count
 * strings that static fields cache and load lazily. Every flag read and every word pick calls
 * ValidateUnlockedWord first. That call clears the flag once the auto-lock time has passed, so
 * expiry is checked on demand rather than by a timer.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class WordManagement
    {
        public const string allWordUnlockedKey = "AllWordUnlocked";
        public const string allWordUnlockedTimeKey = "AllWordUnlockedTime";
        public const string allWordAutoLockTimeKey = "AllWordAutoLockTime";

        private static System.DateTime allWordUnlockedTime;
        private static System.DateTime allWordAutoLockTime;

        public static System.DateTime AllWordUnlockedTime {
            get {
                // A tick count of 0 means the value is not loaded yet; with nothing saved, the
                // default "0" keeps it at 0, so PlayerPrefs is read again on every access.
                if (allWordUnlockedTime.Ticks == 0) {
                    long timeData = long.Parse(PlayerPrefs.GetString(allWordUnlockedTimeKey, "0"));
                    allWordUnlockedTime = new System.DateTime(timeData);
                }

                return allWordUnlockedTime;
            }
        }

        public static System.DateTime AllWordAutoLockTime {
            get {
                if (allWordAutoLockTime.Ticks == 0) {
                    long timeData = long.Parse(PlayerPrefs.GetString(allWordAutoLockTimeKey, "0"));
                    allWordAutoLockTime = new System.DateTime(timeData);
                }

                return allWordAutoLockTime;
            }
        }

        public static void GetPairOfWords(out Word firstWord, out Word secondWord)
        {
            ValidateUnlockedWord();

            string[] wordCategories = { "alam", "benda", "buah dan sayur", "entertainment", "hewan", "kegiatan", "makanan", "merek", "negara dan wilayah", "olahraga", "perasaan", "teknologi", "warna"};

            // The integer Random.Range excludes the upper bound, giving an index from 0 to 12.
            int randomIndex = Random.Range(0, wordCategories.Length);
            Secretwords pool = Secretwords.Load(wordCategories[randomIndex]);

            // The pool must hold at least one word, otherwise indexing fails.
            int randomWordIndex = Random.Range(0, pool.Word.Count);
            firstWord = pool.Word[randomWordIndex];
            // This is the fallback: if no other word shares the Matchingwordid, both players get
            // the same word.
            secondWord = firstWord;
            foreach (Word eachWord in pool.Word) {
                if (eachWord.Matchingwordid == firstWord.Matchingwordid && eachWord.Id != firstWord.Id) {
                    secondWord = eachWord;
                    break;
                }
            }
        }

        public static bool IsAllWordUnlocked()
        {
            ValidateUnlockedWord();

            // Any nonzero stored value counts as unlocked.
            return PlayerPrefs.GetInt(allWordUnlockedKey, 0) == 0 ? false : true;
        }

        public static void UnlockAllWord()
        {
            PlayerPrefs.SetInt(allWordUnlockedKey, 1);
            allWordUnlockedTime = System.DateTime.Now;
            // For example, unlocking at 10:00 sets the auto-lock to 10:00 the next day.
            allWordAutoLockTime = allWordUnlockedTime.AddDays(1);
            SaveAllWordLockedTime();
        }

        public static void LockAllWord()
        {
            PlayerPrefs.SetInt(allWordUnlockedKey, 0);
        }

        public static void ValidateUnlockedWord() { 
            System.TimeSpan timeLeft = GetTimeLeftUntilWordLocked();
            // Time left goes negative only once the lock time has passed; with nothing saved, the
            // lock time is tick 0, so the flag is simply rewritten as 0.
            if (timeLeft.Ticks < 0) {
                LockAllWord();
            }
        }

        public static void SaveAllWordLockedTime()
        {
            //Save unlocked time
            long unlockedTime = allWordUnlockedTime.Ticks;
            // The ticks are saved as strings because PlayerPrefs has no setter for long.
            long lockTimestamp = allWordAutoLockTime.Ticks;
            PlayerPrefs.SetString(allWordUnlockedTimeKey, unlockedTime.ToString());
            PlayerPrefs.SetString(allWordAutoLockTimeKey, lockTimestamp.ToString());
        }

        public static System.TimeSpan GetTimeLeftUntilWordLocked() {
            // Both sides use local time.
            return AllWordAutoLockTime - System.DateTime.Now;
        }
    }
}
