/*
 * Drives the whole game through the TestGame helper. Each test boots the game, puts it in a state,
 * taps pixel positions and steps time. It then checks the state, static values, private fields
 * read through TestGame.Field and, in places, back-buffer pixels. Together the tests cover booting
 * to the main menu, a full run that ends on the score screen and starts again, muting, the help
 * button's hidden player id and the save file.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.MenuSupport;
using DoggyDash.Classes;
using DoggyDash.Classes.Data;
using DoggyDash.Classes.Menus;
using DoggyDash.Classes.Obstacles;
using Xunit;

namespace DoggyDash.Tests
{
    public class GameTests
    {
        // Pixel centres of the main menu's buttons on the 480 by 800 screen.
        const float ButtonY = 606, PlayX = 240, MuteX = 396, HelpX = 84;

        [Fact]
        public void BootsToTheMainMenuWithItsContentDrawn()
        {
            TestGame.Run(game =>
            {
                Assert.Equal(DoggyDash.eGameStates.MainMenu, TestGame.StateAfterBoot);
                game.GameState = DoggyDash.eGameStates.MainMenu;
                game.Step(16);
                var pixels = new Color[480 * 800];
                game.GraphicsDevice.GetBackBufferData(pixels);
                // A pixel's index is y * 480 + x, so this reads (240, 606), the centre of the Play
                // button; the next line reads a point near the top of the background.
                Assert.Equal(new Color(60, 180, 75), pixels[606 * 480 + 240]);   // UI/PlayButton
                Assert.Equal(new Color(40, 110, 40), pixels[100 * 480 + 240]);   // Backgrounds/Ground1
            });
        }

        [Fact]
        public void PlayStartsARunThatEndsOnTheScoreScreenAndPlaysAgain()
        {
            TestGame.Run(game =>
            {
                game.GameState = DoggyDash.eGameStates.MainMenu;
                // A leftover score shows that starting a run sets it back to zero.
                DoggyDash.Score = 9;
                game.Tap(PlayX, ButtonY);
                Assert.Equal(DoggyDash.eGameStates.Playing, game.GameState);
                Assert.Equal(0, DoggyDash.Score);
                Assert.Equal(Constants.STARTING_LIVES, DoggyDash.Lives);

                // One long frame: whatever spawns in it falls out of the world within it.
                game.Step(12600);
                // A best of 10 against a score of 3 must leave the best unchanged; the second run
                // below scores 12 to make a new best.
                DoggyDash._saveManager.TopScore = 10;
                DoggyDash.Score = 3;
                EndRunWithACrate(game);
                Assert.Equal(DoggyDash.eGameStates.ScoreMenu, game.GameState);
                // The test expects 12616 ms of play, shown on the score screen as 13 seconds.
                Assert.Equal(12616, DoggyDash.LatestPlaytime);
                Assert.Equal("You Lasted 13 Seconds", Label(game, "_playTimeLabel"));
                Assert.Equal("Your Score: 3", Label(game, "_currentScoreLabel"));
                Assert.False(game._scoreMenu.NewHighScore);
                Assert.Equal(10, DoggyDash._saveManager.TopScore);
                Assert.Equal(0, game.ResourcesKeptOver(10));

                // The score menu ignores the finger that ended the run for a second.
                game.Tap(PlayX, ButtonY);
                Assert.Equal(DoggyDash.eGameStates.ScoreMenu, game.GameState);
                // After the 1000 ms step, the same tap starts a new run with full lives and an
                // empty world.
                game.Step(1000);
                game.Tap(PlayX, ButtonY);
                Assert.Equal(DoggyDash.eGameStates.Playing, game.GameState);
                Assert.Equal(Constants.STARTING_LIVES, DoggyDash.Lives);
                Assert.Empty(game._world.WorldObjects);

                DoggyDash.Score = 12;
                EndRunWithACrate(game);
                Assert.True(game._scoreMenu.NewHighScore);
                Assert.Equal("NEW PERSONAL BEST!", Label(game, "_newHighScoreLabel"));
                Assert.Equal(12, DoggyDash._saveManager.TopScore);
            });
        }

        [Fact]
        public void MuteSilencesTheSoundsAndSwapsTheButtonImage()
        {
            TestGame.Run(game =>
            {
                var manager = SoundEffectManager.TheSoundEffectManager;
                // Each effect is played once while unmuted, so every loaded sound is exercised.
                foreach (eSoundEffect effect in Enum.GetValues(typeof(eSoundEffect)))
                {
                    manager.Play(effect);
                }
                game.GameState = DoggyDash.eGameStates.MainMenu;
                var muteButton = TestGame.Field<TouchImageButton>(game._mainMenu, "_muteButton");

                game.Tap(MuteX, ButtonY);
                // The first tap mutes and shows the unmute image; the second tap undoes both.
                Assert.True(manager.Mute);
                Assert.Same(game.Content.Load<Texture2D>("UI/button_unmute"), muteButton.BackgroundImage);
                game.Tap(MuteX, ButtonY);
                Assert.False(manager.Mute);
                Assert.Same(game.Content.Load<Texture2D>("UI/button_mute"), muteButton.BackgroundImage);
            });
        }

        [Fact]
        public void TenQuickHelpTapsShowThePlayerGuid()
        {
            TestGame.Run(game =>
            {
                game.GameState = DoggyDash.eGameStates.MainMenu;
                game._mainMenu = new MainMenu();
                game._mainMenu.LoadContent(game.Content);
                // The open help panel dims the screen without making a texture each frame.
                game.Tap(HelpX, ButtonY);
                Assert.True(TestGame.Field<CenterPanel>(game._mainMenu, "_helpMenuPanel").Visible);
                Assert.Equal(0, game.ResourcesKeptOver(10));
                var pixels = new Color[480 * 800];
                game.GraphicsDevice.GetBackBufferData(pixels);
                // The same background point read as (40, 110, 40) in the boot test, so this darker
                // value shows the panel's dimming.
                Assert.Equal(new Color(20, 55, 20), pixels[100 * 480 + 240]);
                game.Tap(HelpX, ButtonY);

                // With 600 ms stepped after each tap, these fifteen taps leave the player id
                // hidden.
                for (int i = 0; i < 15; i++)
                {
                    game.Tap(HelpX, ButtonY);
                    game.Step(600);
                }
                Assert.False(TestGame.Field<bool>(game._mainMenu, "_printPlayerGUID"));

                // These taps have no time between them: the flag is still false before each of the
                // eleven taps, and true after the last one.
                for (int i = 0; i < 11; i++)
                {
                    Assert.False(TestGame.Field<bool>(game._mainMenu, "_printPlayerGUID"));
                    game.Tap(HelpX, ButtonY);
                }
                Assert.True(TestGame.Field<bool>(game._mainMenu, "_printPlayerGUID"));
            });
        }

        [Fact]
        public void TheSaveKeepsThePlayerAndTheTopScore()
        {
            // A fresh temporary folder means the first SaveManager finds no file, so it creates a
            // new GUID and writes it.
            string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "DoggyDash", "save.txt");
            var first = new SaveManager(path);
            Assert.True(Guid.TryParse(first.PlayerGUID, out _));
            first.TopScore = 7;
            first.Save();

            // Reading the same path back must return the same GUID and the top score that was just
            // saved.
            var second = new SaveManager(path);
            Assert.Equal(first.PlayerGUID, second.PlayerGUID);
            Assert.Equal(7, second.TopScore);

            // The game's own save is made under XDG_DATA_HOME even where that folder was missing.
            TestGame.Run(game => { });
            // On Linux, .NET places LocalApplicationData under XDG_DATA_HOME, so the game's save
            // is looked for there.
            string gameSave = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "DoggyDash", "save.txt");
            Assert.Equal(DoggyDash._saveManager.PlayerGUID, File.ReadAllLines(gameSave)[0]);
        }

        internal static void EndRunWithACrate(TestGame game)
        {
            // Clearing the world first leaves the crate as the only object, and it is placed on
            // the dog's centre so that it sits on the dog.
            game._world.WorldObjects.Clear();
            var crate = new Crate();
            crate.LoadContent(game.Content);
            crate.Position = game._superDog.Position;
            game._world.WorldObjects.Add(crate);
            game.Step(16, 2);
        }

        private static string Label(TestGame game, string name)
        {
            return TestGame.Field<Label>(game._scoreMenu, name).Text;
        }
    }
}
