/*
 * Runs the game-over sequence for this singleton component. When a Finish-tagged collision arrives
 * outside the start screen and before game over, OnCollisionEnter2D ends the round, turns the
 * horizontal distance into a score, updates analytics and the level score, then starts
 * Enum_PlayDeathAnimation. That coroutine counts the score label up, raises and shrinks the dotted
 * line, restarts the dot particles, then fades and slides the result buttons, best label and, when
 * possible, the unlockable button into place. Reset hides those elements and returns the buttons
 * and the dotted line to local zero for the next round.
 */
using UnityEngine;
using System.Collections;

namespace talretec
{
    public class Seat : Singleton<Seat>
    {

        /// <summary>
        /// Set true when the Finish collision starts the result sequence and cleared again by
        /// Reset.
        /// </summary>
        public bool m_bGameOverPlaying;

        /// <summary>
        /// Target anchors: each button or label below is tweened from its start point to the
        /// localPosition of the matching transform here.
        /// </summary>
        public Transform m_tHome;
        public Transform m_tShare;
        public Transform m_tRateus;
        public Transform m_tretry;
        public Transform m_tTool;
        public Transform m_tUnlockable;
        public Transform m_tBest;


        public Material m_matDot;
        /// <summary>
        /// Moved to the collision point, then raised 1.7 units and scaled to 0.25 by the death
        /// animation; Reset puts it back at local zero with zero scale.
        /// </summary>
        public Transform m_goDottedLineRef;

        public OLabel m_labelBest;
        public OLabel m_labelCurrent;
        public OLabel m_labelUnlockable;

        public OButton m_btnHome;
        public OButton m_btnShare;
        public OButton m_btnRateUs;
        public OButton m_btnRetry;
        public OButton m_btnTool;

        public OButton m_btnUnlockable;
        /// <summary>
        /// Shown on about 6 in 10 result screens; Update also deactivates it whenever its
        /// SpriteRenderer is disabled.
        /// </summary>
        public OButton m_btnContinue;

        public AudioClip m_audioDots;
        /// <summary>
        /// Played only when didUnlockSomething returns an item, with its volume set to 1.5.
        /// </summary>
        public AudioClip m_audioUnlocked;

        bool doDummy = true;
        bool doDeath = false;


        public void Action_PlayDotsSFX()
        {
            Singleton<OAudioMgr>.Instance.PlaySFX(m_audioDots);
        }

        /// <summary>
        /// Used as the tween callback for the score count-up; F1 keeps one decimal, so 3.14 is
        /// shown as 3.1m.
        /// </summary>
        public void Action_UpdateScore(float score)
        {
            m_labelCurrent.UpdateLabel(score.ToString("F1") + "m");
        }

        /// <summary>
        /// Coroutine behind the result screen: time is the duration of the score count-up and line
        /// rise, and time2 is the duration of the fade-and-slide of the result UI. With isDummy
        /// true it skips all camera, label and button work and parks the line at -999, so its rise
        /// and shrink happen out of view.
        /// </summary>
        IEnumerator Enum_PlayDeathAnimation(float time, float time2, bool isDummy)
        {
            // Saved before the dummy branch moves the line, so the final step can put it back.
            Vector3 position0 = m_goDottedLineRef.transform.position;
            if (isDummy)
            {
                m_goDottedLineRef.transform.position = new Vector3(-999, -999, -999);
            }

            if(isDummy==false)
            {
                // The camera follows over half the count-up time, e.g. 0.65 s when time is 1.3.
                Singleton<CameraController>.Instance.FollowSeat(m_goDottedLineRef.transform, time * 0.5f);
                m_labelCurrent.gameObject.SetActive(true);
                // The label starts at 0 so the count-up below visibly begins from zero.
                m_labelCurrent.UpdateLabel(0);
            }

            // animate elements
            LTDescr tweenScore = LeanTween.value(gameObject, Action_UpdateScore, 0, Singleton<LevelManager>.Instance.m_nGameScore, time);
            // The score tween runs from 0 to m_nGameScore over time, while the line rises 1.7
            // local units over the same span; both ease out cubically.
            LTDescr tweenLineRise = LeanTween.moveLocal(m_goDottedLineRef.gameObject, new Vector2(m_goDottedLineRef.localPosition.x, m_goDottedLineRef.localPosition.y + 1.7f), time);
            tweenScore.setEase(LeanTweenType.easeOutCubic);
            tweenLineRise.setEase(LeanTweenType.easeOutCubic);

            // Scales from the line's current scale; after Reset that is zero, so the line grows to
            // 0.25.
            LeanTween.scale(m_goDottedLineRef.gameObject, new Vector2(0.25f, 0.25f), time);

            var dotParticles = Singleton<CharacterController>.Instance.m_dotParticles;
            {
                // Brief pause, then particles restart at emission rate 3; Clear first drops any
                // particles left from before.
                yield return new WaitForSeconds(0.05f);

                dotParticles.emissionRate = 3;
                dotParticles.Clear();
                dotParticles.Play();
                yield return new WaitForSeconds(time);


                // Both tweens are cancelled by id once time plus the 0.05 s pause has passed since
                // they began.
                LeanTween.cancel(gameObject, tweenScore.id);
                LeanTween.cancel(gameObject, tweenLineRise.id);
            }



            if (isDummy == false)
            {
                // All five buttons start at one shared local point and then fly out to their own
                // anchors.
                Vector3 startPosition = new Vector2(1.39f, 5.67f);
                m_btnRateUs.transform.localPosition = startPosition;
                m_btnShare.transform.localPosition = startPosition;
                m_btnHome.transform.localPosition = startPosition;
                m_btnRetry.transform.localPosition = startPosition;
                m_btnTool.transform.localPosition = startPosition;

                
                m_btnShare.gameObject.SetActive(true);
                m_btnRateUs.gameObject.SetActive(true);
                m_btnHome.gameObject.SetActive(true);
                m_btnRetry.gameObject.SetActive(true);
                m_btnTool.gameObject.SetActive(true);

                // Alpha starts at 0 so the fades below go from invisible to opaque over time2.
                m_btnHome.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
                m_btnRateUs.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
                m_btnShare.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
                m_btnRetry.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
                m_btnTool.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);


                var tweenHomeAlpha = LeanTween.alpha(m_btnHome.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);
                var tweenRateUsAlpha = LeanTween.alpha(m_btnRateUs.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);
                var tweenShareAlpha = LeanTween.alpha(m_btnShare.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);
                LeanTween.alpha(m_btnRetry.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);
                LeanTween.alpha(m_btnTool.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);

                // All five are switched off here and back on below in the same pass.
                m_btnHome.enabled = m_btnRateUs.enabled = m_btnShare.enabled = m_btnRetry.enabled = m_btnTool.enabled = false;


                // Moves use the same time2 as the fades, so each button reaches its anchor as it
                // becomes fully visible.
                var tweenShareMove = LeanTween.moveLocal(m_btnShare.gameObject, m_tShare.localPosition, time2);
                var tweenRateUsMove = LeanTween.moveLocal(m_btnRateUs.gameObject, m_tRateus.localPosition, time2);
                var tweenHomeMove = LeanTween.moveLocal(m_btnHome.gameObject, m_tHome.localPosition, time2);
                LeanTween.moveLocal(m_btnRetry.gameObject, m_tretry.localPosition, time2);


                LeanTween.moveLocal(m_btnTool.gameObject, m_tTool.localPosition, time2);



                tweenShareMove.setEase(LeanTweenType.easeInOutQuad);
                tweenRateUsMove.setEase(LeanTweenType.easeInOutQuad);
                tweenHomeMove.setEase(LeanTweenType.easeInOutQuad);
                tweenHomeAlpha.setEase(LeanTweenType.easeInOutQuad);
                tweenRateUsAlpha.setEase(LeanTweenType.easeInOutQuad);
                tweenShareAlpha.setEase(LeanTweenType.easeInOutQuad);

                m_btnHome.enabled = m_btnRateUs.enabled = m_btnShare.enabled = m_btnRetry.enabled = m_btnTool.enabled = true;

        

                m_btnRetry.gameObject.SetActive(true);

                    m_labelBest.gameObject.SetActive(true);
                
                m_btnShare.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
                // Only the alpha of the material colour is zeroed; its RGB is kept for the fade to
                // 1 below.
                var originalColor = m_labelBest.gameObject.GetComponent<Renderer>().material.color;
                m_labelBest.gameObject.GetComponent<Renderer>().material.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0);

                var tweenBestAlpha = LeanTween.alpha(m_labelBest.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);
                var tweenBestMove = LeanTween.moveLocal(m_labelBest.gameObject, m_tBest.localPosition, time2);
                tweenBestAlpha.setEase(LeanTweenType.easeInOutQuad);
                tweenBestMove.setEase(LeanTweenType.easeInOutQuad);

                // With int arguments Random.Range excludes 10 and yields 0 to 9: values 6 to 9
                // hide Continue (4 in 10), and 0 to 5 show it (6 in 10).
                if (Random.Range(0, 10) > 5)
                {
                    m_btnContinue.gameObject.SetActive(false);
                }
                else
                {
                    m_btnContinue.gameObject.SetActive(true);
                }


                // The unlockable button appears only while something is left to unlock, starting
                // from (-1.84, 4.03).
                if (Singleton<MileageSystemManager>.Instance.CanUnlockAnything())
                {


                    m_btnUnlockable.transform.localPosition = new Vector2(-1.84f, 4.03f);
                    m_btnUnlockable.gameObject.SetActive(true);
                    // Receives the new score plus the button and label to fill; a null return
                    // means nothing was unlocked.
                    CharacterShopItem itemUnlocked = Singleton<MileageSystemManager>.Instance.didUnlockSomething(Singleton<LevelManager>.Instance.m_nGameScore, m_btnUnlockable, m_labelUnlockable);

                    // Nothing unlocked means the button is black and fades only to 0.4; an unlock
                    // means it is white and fades fully to 1.
                    if (itemUnlocked == null)
                    {
                        m_btnUnlockable.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                    }
                    else
                    {
                        m_btnUnlockable.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }

                    LTDescr tweenUnlockableAlpha = null;
                    if (itemUnlocked != null)
                    {
                        tweenUnlockableAlpha = LeanTween.alpha(m_btnUnlockable.gameObject, 1, time2).setEase(LeanTweenType.easeInOutQuad);
                    }
                    else
                    {
                        tweenUnlockableAlpha = LeanTween.alpha(m_btnUnlockable.gameObject, 0.4f, time2).setEase(LeanTweenType.easeInOutQuad);
                    }
                    LTDescr tweenUnlockableMove = LeanTween.moveLocal(m_btnUnlockable.gameObject, m_tUnlockable.localPosition, time2);
                    if (itemUnlocked != null)
                    {
                        Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlocked, false);
                        Singleton<OAudioMgr>.Instance.SetVolume(m_audioUnlocked, 1.5f);
                    }
                    tweenUnlockableAlpha.setEase(LeanTweenType.easeInOutQuad);
                    tweenUnlockableMove.setEase(LeanTweenType.easeInOutQuad);
                    // Holds the coroutine until the unlockable tweens end; without an unlock
                    // candidate the coroutine finishes as soon as the other tweens are started.
                    yield return new WaitForSeconds(time2);
                }
            }

            if (isDummy)
            {
                // Returns the dotted line from -999 to where it was before the dummy run.
                m_goDottedLineRef.transform.position = position0;
            }
        }


        void LateUpdate()
        {
        }


        /// <summary>
        /// Game over starts only once per round: IsGameOver is checked and then set true, so
        /// repeated Finish contacts are ignored, as are any on the start screen.
        /// </summary>
        void OnCollisionEnter2D(Collision2D other)
        {

            if (other != null)
            {

                if (other.transform.tag == "Finish" && !Singleton<CharacterController>.Instance.IsGameOver && !Singleton<CharacterController>.Instance.m_bStartScreen)
                {
                    Singleton<OGAnalytics>.Instance.TagScreen("Result");
                    Singleton<OGRoot>.Instance.ResultScreen_OnEnter();
                    m_bGameOverPlaying = true;
                    Singleton<OGameMgr>.Instance.SetPaused(false);
                    Singleton<CharacterController>.Instance.IsGameOver = true;
                    Singleton<CharacterController>.Instance.KillPlayer();

                    {

                        // Distance is the absolute x gap between the seat and the character's
                        // grandparent transform divided by 15; e.g. a gap of 45 gives 3.
                        float distance = Mathf.Abs(Singleton<CharacterController>.Instance.m_goSeat.transform.position.x - Singleton<CharacterController>.Instance.transform.parent.parent.position.x) / 15;


                        // Track Last Score Update Analytics
                        OG.analyticsDb.gameAttributes.lastScore = (int)(distance*10.0f);
                        // The lastScore line above truncates distance times 10, so a distance of
                        // 3.27 stores 32; the last used character is recorded with it.
                        OG.analyticsDb.gameAttributes.lastCharacterUsed = Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_LASTUSED;
                        // Track New Score Reached Analytics
                        if (OG.analyticsDb.playerAttributes.highscore < OG.analyticsDb.gameAttributes.lastScore)
                        {
                            // The stored highscore only ever rises; highscoreIntervaled is passed
                            // as the unique value of the one-time event.
                            OG.analyticsDb.playerAttributes.highscore = OG.analyticsDb.gameAttributes.lastScore;
                            OG.analyticsDb.gameAttributes.lastIsNewHighscore = true;
                            Singleton<OGAnalytics>.Instance.TagEventOnlyOnce("Highscore Reached", System.Convert.ToString(OG.analyticsDb.playerAttributes.highscoreIntervaled()));
                        }
                        else
                        {
                            OG.analyticsDb.gameAttributes.lastIsNewHighscore = false;
                        }

                        Singleton<OGAnalytics>.Instance.TagEvent("Game Ended");
                        // The level score keeps the unscaled distance (3.27 in the example above),
                        // not the ×10 analytics value; the death animation counts up to it.
                        Singleton<LevelManager>.Instance.m_nGameScore = distance;

                        Singleton<LevelManager>.Instance.SetScore();




                        // The line is dropped 0.75 below the first contact point before the
                        // animation raises it by 1.7.
                        m_goDottedLineRef.position = new Vector2(other.contacts[0].point.x, other.contacts[0].point.y - 0.75f);
                        // 1.3 s for the count-up and line rise, 0.3 s for the result UI to fade
                        // and slide in.
                        float time = 1.3f;
                        float time2 = 0.3f;

                        Singleton<CharacterController>.Instance.Delay_Retry();

                        if (m_goDottedLineRef != null)
                        {
                            StartCoroutine(Enum_PlayDeathAnimation(time, time2, false));
                        }
                    }

                    // Played in the same frame the coroutine starts, after all score bookkeeping.
                    Singleton<OAudioMgr>.Instance.PlaySFX(Singleton<CharacterController>.Instance.m_sfxScoredDied1, 1f);

                }

            }


        }

        /// <summary>
        /// Undoes the result screen: Home, Share, Rate Us and Unlockable go back to local zero and
        /// are hidden, while labels, Retry, Tool and Continue are hidden and the flag is cleared.
        /// Retry and Tool keep their positions, but the death animation moves them to its start
        /// point anyway.
        /// </summary>
        public void Reset()
        {
            // Left
            m_btnHome.transform.localPosition = Vector2.zero;
            m_btnHome.gameObject.SetActive(false);
            m_btnShare.transform.localPosition = Vector2.zero;
            m_btnShare.gameObject.SetActive(false);

            // Middle-----
            m_btnRateUs.transform.localPosition = Vector2.zero;
            m_btnRateUs.gameObject.SetActive(false);
            m_btnUnlockable.transform.localPosition = Vector2.zero;
            m_btnUnlockable.gameObject.SetActive(false);


            m_bGameOverPlaying = false;
            m_labelCurrent.gameObject.SetActive(false);
            m_labelBest.gameObject.SetActive(false);


            m_btnRetry.gameObject.SetActive(false);
            m_btnTool.gameObject.SetActive(false);
            m_btnContinue.gameObject.SetActive(false);

            m_goDottedLineRef.localPosition = Vector2.zero;
            // Zero scale keeps the line invisible until the next death animation grows it to 0.25.
            m_goDottedLineRef.localScale = Vector2.zero;
        }


        void Start()
        {
            Singleton<CameraController>.Instance.Init();
        }


        // Update is called once per frame
        void Update()
        {
            // Check inactive button
            if (!m_btnContinue.GetComponent<SpriteRenderer>().enabled)
            {
                // Checked every frame, so a Continue button whose renderer is turned off is
                // deactivated on the next frame, even after the result screen has shown it.
                m_btnContinue.gameObject.SetActive(false);
            }
        }

    }
}
