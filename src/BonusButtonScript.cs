/*
 * Drives the daily-bonus button. A click plays the button sound and opens the daily bonus popup,
 * and every frame the label shows the remaining time or COLLECT.
 */
using Assets.Main.src.app.model;
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.screens.dailyBonus;

namespace Assets.Main.src.app.components
{
    public class BonusButtonScript : MonoBehaviour
    {
        public Button BonusButton;
        public Text TimerText;
        
        private void Awake()
        {
            BonusButton.onClick.AddListener(BonusButtonClick);
        }

        private void BonusButtonClick()
        {
            //ButtonClickSound
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            ScreenHolder.Instance.ShowScreen("DailyBonusEndlesPopup", new object[0]);
        }

        private void Update()
        {
            if (BonusControllerScript.Instance.DailyBonusTimeRemaining > 0)
            {
                // Seconds are turned into a DateTime from year one so the time-of-day format can
                // render them. Values of a day or more wrap: 90000 s shows 01:00:00.
                TimerText.text = new DateTime(TimeSpan.FromSeconds(BonusControllerScript.Instance.DailyBonusTimeRemaining).Ticks).ToString("HH:mm:ss");
            }
            else
            {
                TimerText.text = "COLLECT";
            }
        }
    }
}
