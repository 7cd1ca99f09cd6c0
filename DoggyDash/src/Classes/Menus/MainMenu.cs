/*
 * Runs the title screen: a play button between mute and help buttons, a help panel drawn over a
 * dimmed screen, and a hidden readout of the player's GUID. LoadContent must run before Update or
 * Draw, since it creates the timers, buttons and panel they use. Each Update advances the timers,
 * lays the buttons out again from the camera and, unless inputs are blocked, lets the buttons
 * handle touches, which call the press handlers below. HelpButtonPress and Update share the tap
 * count: presses raise it and Update clears it when the tap timer ticks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.MenuSupport;
using MonoGameUtilityLib.Timers;

namespace DoggyDash.Classes.Menus
{
    internal class MainMenu : GameObject
    {
        private TouchImageButton _playButton;
        private TouchImageButton _muteButton;
        private TouchImageButton _helpButton;

        private Texture2D _muteTexture;
        private Texture2D _unmuteTexture;

        private Texture2D _helpMenuText;
        private CenterPanel _helpMenuPanel;
        private Texture2D _backgroundScreenOverlay;

        /// <summary>
        /// While true, Update skips the three buttons so no press handler can run; only
        /// DisableInputsFor1Second sets it.
        /// </summary>
        private bool disableInputs;
        private FixedTimerFunction disableFunction;

        /// <summary>
        /// Restarted on each counted help press; when it ticks, Update sets _taps back to 0, so
        /// only a quick run of presses reaches the GUID readout.
        /// </summary>
        private FixedTimer _helpTapTimer;
        private int _taps;

        /// <summary>
        /// Set by the eleventh quick help press and cleared by Update when _guidDisplayTimer ticks,
        /// 10000 ms after its last reset.
        /// </summary>
        private bool _printPlayerGUID;
        private FixedTimer _guidDisplayTimer;


        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            var camera = DoggyDash.Camera;

            _helpTapTimer = new FixedTimer(500, true);
            _guidDisplayTimer = new FixedTimer(10000, true);

            _playButton = new TouchImageButton(camera, new Vector2(90, 90));
            _muteButton = new TouchImageButton(camera, new Vector2(55, 55));
            _helpButton = new TouchImageButton(camera, new Vector2(55, 55));

            _playButton.PressFunction = PlayButtonPress;

            _muteButton.PressFunction = MuteButtonPress;
            _helpButton.PressFunction = HelpButtonPress;


            _playButton.BackgroundImage = content.Load<Texture2D>("UI/PlayButton");
            _helpButton.BackgroundImage = content.Load<Texture2D>("UI/button_help");
            _muteTexture = content.Load<Texture2D>("UI/button_mute");
           _unmuteTexture = content.Load<Texture2D>("UI/button_unmute");

            _muteButton.BackgroundImage = _muteTexture;

            // Two-thirds of the screen wide and one-third high, with transparent colours so only
            // the help texture drawn onto its area shows.
            _helpMenuPanel =
                new CenterPanel(
                    camera.ScreenWidth, camera.ScreenHeight / 3, new Vector2((camera.ScreenWidth / 3 * 2), (camera.ScreenHeight / 3)),
                    Convert.ToInt32(DoggyDash.fontHandler.SmallFontLineHeight / 2f), Color.Transparent, Color.Transparent,
                    DoggyDash.graphics.GraphicsDevice);

            _helpMenuPanel.Size = new Vector2((camera.ScreenWidth / 3 * 2), (camera.ScreenHeight / 3));

            _helpMenuText = content.Load<Texture2D>("UI/help_text");
            _helpMenuPanel.Visible = false;
            // A single black pixel at alpha 128, stretched over the whole screen in Draw to dim
            // whatever lies behind the help panel.
            _backgroundScreenOverlay = MonoGameUtilityLib.GraphicsSupport.TextureSupport.CreateSinglePixelTexture(DoggyDash.graphics.GraphicsDevice, new Color(Color.Black, 128));

        }

        /// <summary>
        /// The flag stops Update from passing input to the buttons, and the timer's callback clears
        /// it after 1000 ms. A second call replaces the pending timer, so the block lasts 1000 ms
        /// from the latest call.
        /// </summary>
        public void DisableInputsFor1Second()
        {
            disableInputs = true;
            disableFunction = new FixedTimerFunction(1000, false, () =>
            {
                disableInputs = false;
            });
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Null until DisableInputsFor1Second is first called.
            if (disableFunction != null)
            {
                disableFunction.Update(gameTime);
            }
            _helpTapTimer.Update(gameTime);
            _guidDisplayTimer.Update(gameTime);
            if (_helpTapTimer.Tick && _taps > 0)
            {
                _taps = 0;
            }

            if (_guidDisplayTimer.Tick)
            {
                _printPlayerGUID = false;
            }

            // Done every frame, so the layout follows any change in the camera's visible world
            // size.
            UpdateButtonPositions();
            if (!disableInputs)
            {
                _playButton.Update(gameTime);
                _muteButton.Update(gameTime);
                _helpButton.Update(gameTime);
            }

            _helpMenuPanel.Update(gameTime);

        }

        /// <summary>
        /// Play is centred horizontally with its top two-thirds of the way down; mute sits 25 units
        /// to its right and help 25 units to its left, both centred on it vertically. With a
        /// visible width of 480: play X = 240 - 45 = 195, mute X = 195 + 90 + 25 = 310, help X =
        /// 195 - 25 - 55 = 115.
        /// </summary>
        private void UpdateButtonPositions()
        {
            _playButton.Position = new Vector2(DoggyDash.Camera.VisibleWorldWidth / 2 - (_playButton.Size.X / 2f), DoggyDash.Camera.VisibleWorldHeight - (DoggyDash.Camera.VisibleWorldHeight / 3));
            _muteButton.Position = new Vector2(_playButton.Position.X + _playButton.Size.X + 25, _playButton.Position.Y + _playButton.Size.Y / 2f - _muteButton.Size.Y / 2f);
            _helpButton.Position = new Vector2(_playButton.Position.X - 25 - _helpButton.Size.X, _playButton.Position.Y + _playButton.Size.Y / 2f - _helpButton.Size.Y / 2f);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            _playButton.Draw(spriteBatch);

            _muteButton.Draw(spriteBatch);

            _helpButton.Draw(spriteBatch);

            // The overlay is drawn after the buttons so it dims them, and before the panel and
            // text so those stay undimmed.
            if (_helpMenuPanel.Visible)
            {
                spriteBatch.Draw(_backgroundScreenOverlay,
                                   new Rectangle(0, 0, DoggyDash.Camera.ScreenWidth, DoggyDash.Camera.ScreenHeight), Color.White);
                _helpMenuPanel.Draw(spriteBatch);
                spriteBatch.Draw(_helpMenuText, (Rectangle)_helpMenuPanel.Area, Color.White);
            }

            if (_printPlayerGUID)
            {
                // Dashes become line breaks, so the GUID is printed as a stack of its groups.
                spriteBatch.DrawString(DoggyDash.fontHandler.SmallFont, DoggyDash._saveManager.PlayerGUID.Replace("-", "\n"), new Vector2(25, 25), Color.Red);
            }

        }

        private void PlayButtonPress(Button button)
        {
            SoundEffectManager.TheSoundEffectManager.Play(eSoundEffect.UIButtonPress);
            // The game is reset before the state changes, so play starts from fresh values.
            DoggyDash.Me.ResetGame();
            DoggyDash.Me.GameState = DoggyDash.eGameStates.Playing;
        }

        private void MuteButtonPress(Button button)
        {
            SoundEffectManager.TheSoundEffectManager.Play(eSoundEffect.UIButtonPress);
            var soundEffectManagerObject = SoundEffectManager.TheSoundEffectManager;
            soundEffectManagerObject.Mute = !soundEffectManagerObject.Mute;
            // While muted the button shows _unmuteTexture, otherwise _muteTexture.
            if (soundEffectManagerObject.Mute)
            {
                _muteButton.BackgroundImage = _unmuteTexture;
            }

            if (!soundEffectManagerObject.Mute)
            {
                _muteButton.BackgroundImage = _muteTexture;
            }
        }

        private void HelpButtonPress(Button button)
        {
            SoundEffectManager.TheSoundEffectManager.Play(eSoundEffect.UIButtonPress);
            // Every press toggles the panel, including the presses counted toward the GUID
            // readout.
            _helpMenuPanel.Visible = !_helpMenuPanel.Visible;

            // Presses one to ten raise _taps to 10; the eleventh, if the tap timer hasn't ticked
            // since the tenth, shows the GUID. The count is not raised past 10 here and the tap
            // timer isn't restarted, so it still clears the count 500 ms after the tenth press.
            if (_taps == 10)
            {
                Console.WriteLine();
                _printPlayerGUID = true;
                _guidDisplayTimer.ResetElapsedTime();
                return;
            }

            _taps++;
            _helpTapTimer.ResetElapsedTime();

        }
    }
}
