/*
 * Draws the in-game score box: a translucent black panel resized each frame to fit the score
 * label. Update writes the score and lives into their labels, tints the score with shifting
 * red-gold colours while it beats the saved top score, then resizes the panel and publishes its
 * bottom edge through ScoreMenuBottom.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib;
using MonoGameUtilityLib.MenuSupport;

namespace DoggyDash.Classes.Menus
{
    public class OverlayMenu : GameObject
    {
        Texture2D _backgroundTexture;
        RectangleF _backgroundArea;
        private Label _scoreLbl;
        private Label _livesLbl;

        /// <summary>
        /// Bottom edge of the score panel, rewritten on every Update; stays 0 until the first
        /// Update runs.
        /// </summary>
        public static float ScoreMenuBottom { get; private set; }

        private Panel _containerPanel;
        ValueBouncer _greenBouncer;
        ValueBouncer _blueBouncer;
        private List<BaseControl> controls;

        public OverlayMenu()
        {
            // Ranges for the green and blue channels of the score tint, which Update reads while
            // the score beats the top score.
            _greenBouncer = new ValueBouncer(180, 255, 5f);
            _blueBouncer = new ValueBouncer(38, 56, 2f);
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            controls = new List<BaseControl>();
            var fonts = DoggyDash.fontHandler;
            // Placed one medium line height in from the corner; the 1 by 1 size is only a start
            // value, since Update sets the real size each frame.
            _containerPanel = new Panel(new Vector2(fonts.MediumFontLineHeight, fonts.MediumFontLineHeight), new Vector2(1,1), 0, new Color(Color.Black, 128), Color.White, DoggyDash.graphics.GraphicsDevice); 
            _scoreLbl = new Label("Score: 0",
                                  new Vector2(_containerPanel.Left + fonts.MediumFontLineHeight, _containerPanel.Top + fonts.SmallFontLineHeight),
                                  fonts.MediumFont, Color.White);

            _livesLbl = new Label("Lives: 0", new Vector2(_scoreLbl.Left, _scoreLbl.Bottom + fonts.SmallFontLineHeight), fonts.MediumFont, Color.White);

            controls.Add(_containerPanel);
            controls.Add(_scoreLbl);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            _scoreLbl.Text = "Score: " + DoggyDash.Score;
            _livesLbl.Text = "Lives: " + DoggyDash.Lives;
            _greenBouncer.Update(gameTime);
            _blueBouncer.Update(gameTime);
            if (DoggyDash.Score > DoggyDash._saveManager.TopScore)
            {
                // Red stays 255 while green and blue move within 180–255 and 38–56.
                _scoreLbl.Color = new Color(255, _greenBouncer.GetValue(), _blueBouncer.GetValue());
            }
            else
            {
                _scoreLbl.Color = Color.White;
            }

            // Width is the label's width plus one medium line height of padding on each side,
            // matching the label's offset; height runs from the panel's top to the label's bottom
            // plus one small line height.
            _containerPanel.Size = new Vector2(_scoreLbl.MeasureLabel().X + DoggyDash.fontHandler.MediumFontLineHeight * 2, _scoreLbl.Bottom - _containerPanel.Position.Y + DoggyDash.fontHandler.SmallFontLineHeight);
            ScoreMenuBottom = _containerPanel.Bottom;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            _containerPanel.Draw(spriteBatch);
            _scoreLbl.Draw(spriteBatch);
        }

    }
}
