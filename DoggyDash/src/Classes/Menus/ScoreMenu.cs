/*
 * Draws the end-of-run score screen. A dark overlay covers the game, and a beige panel lists
 * playtime, score, personal best and world best, plus a pulsing "new personal best" line when
 * NewHighScore is set. Every Update rebuilds the layout from the top down: the panel is placed
 * below OverlayMenu.ScoreMenuBottom, each label sits under the one before it, and the panel is
 * then resized to fit the widest label. An embedded MainMenu is updated and drawn last, so it sits
 * on top of the panel.
 */
using DoggyDash.Classes.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGameUtilityLib.GraphicsSupport;
using MonoGameUtilityLib.InputSupport;
using MonoGameUtilityLib.MenuSupport;
using System;

namespace DoggyDash.Classes.Menus
{
    /// <summary>
    /// Moves a float back and forth between a minimum and a maximum, starting at the minimum and
    /// moving upward. Update must run every frame to animate it, and GetValue reads the current
    /// value as an int.
    /// </summary>
    public class ValueBouncer
    {
        private int _minValue;
        private int _maxValue;
        private float _sweepsPerSecond;
        private float _value;
        /// <summary>
        /// Either +1 (rising) or -1 (falling).
        /// </summary>
        private int _direction = 1;

        public ValueBouncer(int minValue, int maxValue, float sweepsPerSecond)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            _sweepsPerSecond = sweepsPerSecond;
            _value = _minValue;
        }

        public void Update(GameTime gameTime)
        {
            // The step is the full range times elapsed seconds times _sweepsPerSecond. Example:
            // 180 to 255 at 5.0 moves 375 per second, so one sweep takes about 0.2 seconds.
            _value += _direction * (_maxValue - _minValue) * (float)gameTime.ElapsedGameTime.TotalSeconds * _sweepsPerSecond;

            // The direction only flips once a bound has already been crossed, so the value can sit
            // slightly outside the range for a frame. For example, at 6.25 per frame it goes 250
            // to 256.25, then back to 250.
            if (_value < _minValue || _value > _maxValue)
            {
                _direction *= -1;
            }
        }

        public int GetValue()
        {
            // The cast truncates toward zero, so 255.9 reads as 255.
            return (int)_value;
        }
    }

    class ScoreMenu : GameObject
    {
        private CenterPanel _displayPanel;
        private Label _currentScoreLabel;
        private Label _highScoreLabel;
        private Label _newHighScoreLabel;
        private Label _playTimeLabel;
        private Label _topOverallScore;
        /// <summary>
        /// With red fixed at 255 in Update, these two pulse the green and blue channels of the
        /// new-best label at different rates.
        /// </summary>
        private ValueBouncer _greenBouncer = new ValueBouncer(180, 255, 5.0f);
        private ValueBouncer _blueBouncer = new ValueBouncer(38, 56, 2.0f);

        private MainMenu _mainMenu;

        private Texture2D _backgroundScreenOverlay;
        private Texture2D _beigePanel;

        /// <summary>
        /// These drive the border blink: the flag flips each time 500 ms build up.
        /// </summary>
        private bool displayToggledRed = false;
        private double elapsedDisplayToggleTime = 0d;

        /// <summary>
        /// Set by the caller. It controls whether the new-best label is shown, whether the border
        /// blinks, and where the world-best line goes.
        /// </summary>
        public bool NewHighScore { get; set; }

        /// <summary>
        /// The positions and sizes set here are only a first layout. Update overwrites all of them
        /// each frame.
        /// </summary>
        public ScoreMenu(GraphicsDevice graphics)
        {
            _mainMenu = new MainMenu();

            _displayPanel = new CenterPanel(DoggyDash.graphics.GraphicsDevice.Viewport.Width, 250, new Vector2(800, 640), Convert.ToInt32(DoggyDash.fontHandler.SmallFontLineHeight / 2f), Color.Transparent, Color.Orange, graphics);

            _playTimeLabel = new Label("Playtime", new Vector2(0, _displayPanel.Top + DoggyDash.fontHandler.LargeFontLineHeight), DoggyDash.fontHandler.MediumFont, Color.White);
            _currentScoreLabel = new Label("Score", new Vector2(0, _playTimeLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight), DoggyDash.fontHandler.MediumFont, Color.White);
            _highScoreLabel = new Label("Score", new Vector2(0, _currentScoreLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight), DoggyDash.fontHandler.MediumFont, Color.White);
            _newHighScoreLabel = new Label("Score", new Vector2(0, _highScoreLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight), DoggyDash.fontHandler.MediumFont, Color.Yellow);
            _topOverallScore = new Label("Score", new Vector2(_highScoreLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight), DoggyDash.fontHandler.MediumFont, Color.White);

            _displayPanel.Size = new Vector2(800, _highScoreLabel.Bottom + 25 - _displayPanel.Position.Y);

            // A one-pixel texture of black at alpha 190. Draw stretches it over the whole viewport
            // to dim the game behind the panel.
            _backgroundScreenOverlay = TextureSupport.CreateSinglePixelTexture(DoggyDash.graphics.GraphicsDevice, new Color(Color.Black, 190));
        }

        public void DisableMainMenuInputsFor1Second()
        {
            _mainMenu.DisableInputsFor1Second();
        }

        /// <summary>
        /// This must run before Draw, because both the beige panel texture and the main menu's
        /// content are loaded here.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            _mainMenu.LoadContent(content);
            _beigePanel = content.Load<Texture2D>("UI/panel_beige");
        }

        /// <summary>
        /// The order matters. The panel is moved first, and then each label is placed from the
        /// Bottom of the label above it. Reordering these lines would stack labels on last frame's
        /// positions.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            _displayPanel.Update(gameTime);
            _mainMenu.Update(gameTime);
            _greenBouncer.Update(gameTime);
            _blueBouncer.Update(gameTime);

            _displayPanel.Position = new Vector2(_displayPanel.Position.X, OverlayMenu.ScoreMenuBottom + DoggyDash.fontHandler.LargeFontLineHeight);
            _playTimeLabel.Position = new Vector2(0, _displayPanel.Top + DoggyDash.fontHandler.LargeFontLineHeight);
            _currentScoreLabel.Position = new Vector2(0, _playTimeLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight);
            _highScoreLabel.Position = new Vector2(0, _currentScoreLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight);
            // The new-best line uses the small font's line height as its gap, so it sits closer to
            // the personal-best line than the other gaps.
            _newHighScoreLabel.Position = new Vector2(0, _highScoreLabel.Bottom + DoggyDash.fontHandler.SmallFontLineHeight);

            // LatestPlaytime is in milliseconds, and the "0" format rounds to whole seconds. For
            // example, 45678 shows as "46".
            _playTimeLabel.Text = $"You Lasted {(DoggyDash.LatestPlaytime / 1000.0d).ToString("0")} Seconds";
            _playTimeLabel.CenterOnPanel(_displayPanel);

            _currentScoreLabel.Text = $"Your Score: {DoggyDash.Score}";
            _currentScoreLabel.CenterOnPanel(_displayPanel);

            _highScoreLabel.Text = $"Personal Best: {DoggyDash._saveManager.TopScore}";
            _highScoreLabel.CenterOnPanel(_displayPanel);

            // This value is written by HighScoreData's background thread, so it shows 0 until that
            // fetch succeeds.
            _topOverallScore.Text = $"World Best: {HighScoreData.AllTimeHighScore}";

            if (NewHighScore)
            {
                _newHighScoreLabel.Text = $"NEW PERSONAL BEST!";
                _newHighScoreLabel.CenterOnPanel(_displayPanel);
                _newHighScoreLabel.Visible = true;

                _newHighScoreLabel.Color = new Color(255, _greenBouncer.GetValue(), _blueBouncer.GetValue());

                // Elapsed time builds up until it reaches 500 ms. The flag then flips and the
                // counter restarts at 0, dropping any overshoot. The border therefore shows red
                // for about half a second, then clear for about half a second.
                elapsedDisplayToggleTime += gameTime.ElapsedGameTime.TotalMilliseconds;

                if (elapsedDisplayToggleTime >= 500)
                {
                    displayToggledRed = !displayToggledRed;
                    elapsedDisplayToggleTime = 0;
                }
                _displayPanel.BorderColour = displayToggledRed ? Color.Red : Color.Transparent;

                // When a new best is shown, the world-best line moves below it. Otherwise it goes
                // straight under the personal-best line.
                _topOverallScore.Position = new Vector2(0, _newHighScoreLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight);
                _topOverallScore.CenterOnPanel(_displayPanel);
            }
            else
            {
                _topOverallScore.Position = new Vector2(0, _highScoreLabel.Bottom + DoggyDash.fontHandler.MediumFontLineHeight);
                _topOverallScore.CenterOnPanel(_displayPanel);

                // Clearing the blink state here means the next new best starts with a clear
                // border.
                elapsedDisplayToggleTime = 0;
                displayToggledRed = false;
                _displayPanel.BorderColour = Color.Transparent;
            }

            // The width starts as the score label's width plus one medium line height. Each later
            // label only replaces it if that label is wider than the padded width so far. For
            // example, with a padding of 30, a 300-wide score gives 330, and a 320-wide
            // personal-best label does not change it.
            var width = _currentScoreLabel.MeasureLabel().X + DoggyDash.fontHandler.MediumFontLineHeight;
            if (width < _highScoreLabel.MeasureLabel().X)
            {
                width = _highScoreLabel.MeasureLabel().X + DoggyDash.fontHandler.MediumFontLineHeight;
            }
            // The new-best label only counts toward the width while it is shown.
            if (NewHighScore && width < _newHighScoreLabel.MeasureLabel().X)
            {
                width = _newHighScoreLabel.MeasureLabel().X + DoggyDash.fontHandler.MediumFontLineHeight;
            }
            if (width < _playTimeLabel.MeasureLabel().X)
            {
                width = _playTimeLabel.MeasureLabel().X + DoggyDash.fontHandler.MediumFontLineHeight;
            }

            // Two more medium line heights are added on top of the padding already included.
            width += (DoggyDash.fontHandler.MediumFontLineHeight * 2);

            // The height is measured from the panel's top down to one large line height below the
            // world-best line, so it follows whichever position that line took above.
            _displayPanel.Size = new Vector2(width, _topOverallScore.Bottom + DoggyDash.fontHandler.LargeFontLineHeight - _displayPanel.Position.Y);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The drawing order gives the layering: the dim overlay first, then the beige panel,
            // the panel border, the labels, and the main menu on top.
            spriteBatch.Draw(_backgroundScreenOverlay, new Rectangle(0, 0, DoggyDash.graphics.GraphicsDevice.Viewport.Width, DoggyDash.graphics.GraphicsDevice.Viewport.Height), Color.White);

            // draw the main beige bit
            spriteBatch.Draw(_beigePanel, new Rectangle((int)_displayPanel.Position.X, (int)_displayPanel.Position.Y, (int)_displayPanel.Size.X, (int)_displayPanel.Size.Y), Color.White);
            // Its background is transparent, so this adds only the border, which blinks on a new
            // best.
            _displayPanel.Draw(spriteBatch);

            _currentScoreLabel.Draw(spriteBatch);
            _highScoreLabel.Draw(spriteBatch);
            _playTimeLabel.Draw(spriteBatch);
            _topOverallScore.Draw(spriteBatch);

            if (NewHighScore)
            {
                _newHighScoreLabel.Draw(spriteBatch);
            }

            _mainMenu.Draw(spriteBatch);
        }

        public void ResetBtnClick(Button button)
        {

        }
    }
}
