/*
 * Initializes Unity Ads once the scene has a "/Main" object, then shows plain video ads and runs
 * the rewarded flow. Main.pause is set while an ad or prompt is up, and the result handlers clear
 * it. ShowRewardedAd stores the requested mode in RewardMode and opens a menu prompt. That prompt
 * answers through reward_callback, which turns its bool into a ShowResult for
 * HandleShowResultReward. That handler grants what RewardMode selects: 0 revives character slot 2,
 * 1 sets the green timer, and 2 or more unlocks item RewardMode-2. When the rewarded placement is
 * not ready, non-iOS builds unlock the item at once without an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace Yandere
{
    public class UnityAdsScript : MonoBehaviour
    {
        /// <summary>
        /// Chooses the reward that HandleShowResultReward grants. It must be set before the prompt
        /// opens, because the callback reads it later.
        /// </summary>
        private int RewardMode = 0;
        public Main main;

        public AdMob admob;

        void Awake()
        {
            // Without a "/Main" object, main stays unassigned and the SDK is never initialized.
            // The rewarded paths dereference main.
            if (GameObject.Find("/Main") == null)
            {
                return;
            }
            main = GameObject.Find("/Main").GetComponent<Main>();
            if (Advertisement.isSupported)
            {
                // The Windows editor uses the Android ID with test mode on. Every other non-iOS
                // platform uses the Android ID with test mode off.
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    Advertisement.Initialize("YOUR_ANDROID_GAME_ID", true);
                    Debug.Log("unityAds:supported test");
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Advertisement.Initialize("YOUR_IOS_GAME_ID", false);
                    Debug.Log("unityAds:supported iOS");
                }
                else
                {
                    Advertisement.Initialize("YOUR_ANDROID_GAME_ID", false);
                    Debug.Log("unityAds:supported Android");
                }
            }
            else
            {
                Debug.Log("unityAds:Platform not supported");
            }
        }

        public void ShowAd()
        {
            // The pause lasts only while the "video" placement plays. If the placement is not
            // ready, the game is unpaused at once.
            if (Advertisement.IsReady("video"))
            {
                Main.pause = true;
                Debug.Log("unity ad ready");
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("video", options);
                Debug.Log("UnityAds inter show.");
            }
            else
            {
                Debug.Log("Unity ad not ready");
                Main.pause = false;
            }
        }

        void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
            // Reached after each of the three results, so a skipped or failed ad still resumes the
            // game.
            Main.pause = false;
        }
        public void ShowRewardedAd(int mode)
        {
            // When offline it returns before RewardMode is written, so RewardMode keeps its
            // previous value.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Main.pause = false;
                return;
            }
            if (Advertisement.IsReady("rewardedVideo"))
            {
                RewardMode = mode;
                Main.pause = true;
                Debug.LogError("ShowRewardedAd - " + mode);
                // No ad is shown here. The menu prompt reports its outcome through
                // reward_callback.
                AMenu.mInstance.showVideoMsg("观看广告可领取服饰一天！", reward_callback);
            }
            else
            {
                // Fallback when the placement is not ready. The bounds test keeps index mode-2
                // valid in both arrays: mode 3 unlocks index 1 only if both arrays have at least 2
                // entries. On iOS, or with mode below 2, nothing changes and Main.pause is left as
                // it was.
                if (!Main.iOS && mode >= 2 && mode-2 < main.env1.lockItem.Length && mode-2 < main.LockItems.Length)
                {
                    RewardMode = mode;
                    main.env1.lockItem[RewardMode - 2] = 1;
                    main.LockItems[RewardMode - 2].sprite = main.UnLockSprite;
                    // setLockItems receives the mode itself, not the index mode-2.
                    main.setLockItems(RewardMode);
                    main.envSave();
                    Main.pause = false;
                }
            }
        }

        void HandleShowResultReward(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    // Revives character slot 2. It clears its murder state and restores the
                    // ragdoll. It turns the animator and controller back on and disables the nav
                    // agent. It refills hp to hpMax and o2 to 100.
                    if (RewardMode == 0)
                    {//复活
                        Main.chcc[2].clearMurderNo(2);
                        Main.chcc[2].isDead = false;
                        Main.chcc[2].isExit = false;
                        Main.chcc[2].restoreRagDoll(2, true, true);
                        Main.chcc[2].anim.enabled = true;
                        Main.chcc[2].cc.enabled = true;
                        Main.chcc[2].agent.updatePosition = false;
                        Main.chcc[2].agent.updateRotation = false;
                        Main.chcc[2].agent.enabled = false;
                        Main.chcc[2].isCrouch = false;
                        Main.chcc[2].isSitdown = false;
                        Main.chcc[2].freeze = false;
                        Main.chcc[2].wait = false;
                        Main.chcc[2].anim.SetBool("APPREHENDED", false);
                        Main.chcc[2].hp = Main.chcc[2].hpMax;
                        Main.chcc[2].o2 = 100;
                        // Keeps only the yaw, so a body left tilted by the ragdoll stands upright
                        // again.
                        Main.chcc[2].transform.rotation = Quaternion.Euler(0, Main.chcc[2].transform.rotation.eulerAngles.y, 0);
                        if (Main.chcc[2].skinRender)
                        {
                            Main.chcc[2].skinRender.enabled = true;
                        }
                        Main.isGameOver = false;
                        // Reapplies the character's stored hair, colors, glasses and costume after
                        // the ragdoll restore.
                        main.setupHair(2, Main.chcc[2].hairNo, Main.chcc[2].rev, Main.chcc[2].hairColor, Main.chcc[2].eyeColor, Main.chcc[2].megane, Main.chcc[2].cosNo);
                        // Skips slot 2 and any null, dead or exited character. The rest are
                        // matched by type (1–5, 46, 48, or 0 with sex 1) or by club 100 or 110.
                        // Each match gets murderNo -1, leaves its crouch and says a line.
                        for (int i = 0; i < Main.ch.Count; i++)
                        {
                            if (i == 2) { continue; }
                            if (Main.ch[i] == null || Main.chcc[i].isDead || Main.chcc[i].isExit) { continue; }
                            if ((Main.chcc[i].type >= 1 && Main.chcc[i].type <= 5) || Main.chcc[i].type == 46 || Main.chcc[i].type == 48 || (Main.chcc[i].type == 0 && Main.chcc[i].sex == 1) || Main.chcc[i].clubNo == 100 || Main.chcc[i].clubNo == 110)
                            {
                                Main.chcc[i].murderNo = -1;
                                Main.chcc[i].isCrouch = false;
                                Main.chcc[i].anim.SetBool("Crouch", false);
                                if (Main.English) Main.chcc[i].showTalkText("你真幸运!");
                                else Main.chcc[i].showTalkText("你真幸运!");
                            }
                        }
                    }
                    if (RewardMode == 1)
                    {
                        // Stores 30 * 60 = 1800 and saves it at once.
                        main.env1.greenTimer = 30 * 60;
                        main.envSave();
                    }
                    // Uses the same bounds test as the fallback in ShowRewardedAd, so an
                    // out-of-range mode grants nothing.
                    if (RewardMode >= 2 && RewardMode - 2 < main.env1.lockItem.Length && RewardMode - 2 < main.LockItems.Length)
                    {
                        main.env1.lockItem[RewardMode - 2] = 1;
                        main.LockItems[RewardMode - 2].sprite = main.UnLockSprite;
                        main.setLockItems(RewardMode);
                        main.envSave();
                    }
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
            Main.pause = false;
        }

        /// <summary>
        /// Maps true to Finished and false to Failed. The Skipped branch is never reached from
        /// here.
        /// </summary>
        private void reward_callback(bool isSuccess) {
            if (isSuccess) {
                HandleShowResultReward(ShowResult.Finished);
            } else {
                HandleShowResultReward(ShowResult.Failed);
            }
        }
    }
}
