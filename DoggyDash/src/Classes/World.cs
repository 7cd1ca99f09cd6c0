/*
 * Owns every falling object in play: it spawns obstacles and pickups on a fixed timer and golden
 * pickups on a random one, ramps the shared drop speed toward TargetDropSpeed, updates each object
 * and removes those flagged for disposal. LoadContent must be called before Update, because
 * spawned objects load their textures through the stored content manager. Spawn choices depend on
 * the current background scene and are counted in the playthrough telemetry.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MonoGameUtilityLib.Timers;
using DoggyDash.Classes.Obstacles;

namespace DoggyDash.Classes
{
    public class World
    {
        private List<BaseObstacle> _obstacles = new List<BaseObstacle>();
        FixedTimer _spawnTimer;
        RandomTimer _goldenSpawnTimer;
        ContentManager _content;

        public float TargetDropSpeed { get; set; }

        public List<BaseObstacle> WorldObjects
        {
            get { return _obstacles;}
        }

        /// <summary>
        /// The setter pushes the new speed to every live obstacle, so objects already falling speed
        /// up with the ramp; GoldPickup ignores it.
        /// </summary>
        public float DropSpeed
        {
            get { return _dropSpeed; }
            protected set
            {
                _dropSpeed = value;

                foreach (BaseObstacle obstacle in _obstacles)
                {
                    obstacle.Speed = _dropSpeed;
                }
            }
        }

        private float _dropSpeed = 275f;

        public World()
        {
            // 600 ms between regular spawns here; ResetAll and SetSpawnTimer change it later.
            _spawnTimer = new FixedTimer(600, true);
            _goldenSpawnTimer = new RandomTimer(Constants.GOLDEN_PICKUP_MIN_SPAWN_TIME, Constants.GOLDEN_PICKUP_MAX_SPAWN_TIME, true, DoggyDash.Random);
            TargetDropSpeed = 275; 
        }

        public void LoadContent(ContentManager content)
        {
            _content = content;
        }

        public void Update(GameTime gameTime)
        {
            _spawnTimer.Update(gameTime);
            _goldenSpawnTimer.Update(gameTime);
            if (_spawnTimer.Tick)
            {
                BaseObstacle newObstacle = GenerateNewObstacle();
                // Speed and content are set before the object joins the list, so a breakable one
                // has its timer before its first Update.
                newObstacle.Speed = _dropSpeed;
                newObstacle.LoadContent(_content);
                _obstacles.Add(newObstacle);
            }

            if (_goldenSpawnTimer.Tick)
            {
                GoldPickup obstacle = new GoldPickup();
                obstacle.Lane = DoggyDash.Random.Next(1, 4);
                obstacle.Position = new Vector2(0, -100);
                obstacle.LoadContent(_content);
                // Called after Lane and Position are set, since it reads both and shifts the -100
                // start by the origin.
                obstacle.CenterInLane();

                _obstacles.Add(obstacle);
                DoggyDash.PlayThroughTelemetry.TotalGoldenPickups++;
            }


            // Each frame adds OBSTACLE_DROP_INCREASE_SPEED times the frame time. The last step can
            // overshoot the target; on the next frame the else-if sees the target is lower and
            // snaps the speed down to it, as it does whenever the target is lowered.
            if (TargetDropSpeed > _dropSpeed)
            {
                DropSpeed += Constants.OBSTACLE_DROP_INCREASE_SPEED * (float) gameTime.ElapsedGameTime.TotalSeconds;
            }
            else if (TargetDropSpeed < _dropSpeed)
            {
                DropSpeed = TargetDropSpeed;
            }

            // Runs backwards so RemoveAt doesn't shift an unvisited object into the current index.
            for (int i = _obstacles.Count - 1; i >= 0; i--)
            {
                _obstacles[i].Update(gameTime);
                if (_obstacles[i].Dispose)
                {
                    _obstacles.RemoveAt(i);
                }
            }
        }

        private BaseObstacle GenerateNewObstacle()
        {
            // Next(0, 100) gives 0 to 99: values 51 to 99 (49 of 100) make an obstacle and 0 to 50
            // (51 of 100) a pickup. Within obstacles, 80 to 99 (20 of the 49 values) choose the
            // scene's special variant.
            int randomResult = DoggyDash.Random.Next(0, 100);
            if (randomResult > 50)
            {
                DoggyDash.PlayThroughTelemetry.TotalObstacles++;

                // The Space1 check comes first, so a scene passing both comparisons gets
                // asteroids, not plane debris.
                if (DoggyDash._background.CurrentSceneType >= BackgroundScene.SceneType.Space1)
                {
                    if (randomResult >= 80)
                    {
                        return GenerateAsteroidSlipStream(true);
                    }

                    return GenerateAsteroid();
                }

                if (DoggyDash._background.CurrentSceneType >= BackgroundScene.SceneType.Plane1)
                {
                    if (randomResult >= 80)
                    {
                        return GeneratePlaneDebris();
                    }

                    return GenerateCrateObstacle();
                }

                

                return GenerateCrateObstacle();
            }
            //else randomResult 50 or less
            DoggyDash.PlayThroughTelemetry.TotalPickups++;
            return GeneratePickup();
        }

        private Crate GenerateCrateObstacle()
        {
            Crate newCrate = new Crate();
            newCrate.Lane = GetRandomLane();
            newCrate.CenterInLane();
            return newCrate;
        }

        private AeroplaneDebris GeneratePlaneDebris()
        {
            AeroplaneDebris newDebris = new AeroplaneDebris();
            newDebris.Lane = GetRandomLane();
            newDebris.CenterInLane();
            return newDebris;
        }

        private Asteroid GenerateAsteroid()
        {
            Asteroid newAsteroid = new Asteroid();
            newAsteroid.Lane = GetRandomLane();
            newAsteroid.CenterInLane();
            return newAsteroid;
        }

        private AsteroidSlipStream GenerateAsteroidSlipStream(bool randomX = false)
        {
            AsteroidSlipStream newAsteroid = new AsteroidSlipStream();
            if (!randomX)
            {
                newAsteroid.Lane = GetRandomLane();
                newAsteroid.CenterInLane();
            }
            else
            {
                // A random X between lanes 1 and 3 spans the same range the slipstream moves across.
                newAsteroid.Position = new Vector2(DoggyDash.Random.Next(Constants.Lane1X, Constants.Lane3X), newAsteroid.Position.Y);
                // Next(1, 4) returns 1 to 3; a target of 2 is handled by the slipstream's default
                // case.
                newAsteroid.TargetLane = DoggyDash.Random.Next(1,4);
            }
            return newAsteroid;
        }

        private Pickup GeneratePickup()
        {
            Pickup newPickup = new Pickup();
            newPickup.Lane = GetRandomLane();
            newPickup.CenterInLane();
            return newPickup;
        }

        private int GetRandomLane()
        {
            // The upper bound is exclusive, so lanes 1, 2 and 3 are equally likely.
            return DoggyDash.Random.Next(1, 4);
        }

        public void DrawObstacles(SpriteBatch spriteBatch)
        {
            foreach (BaseObstacle obstacle in _obstacles)
            {
                obstacle.Draw(spriteBatch);
            }
        }

        public void SetSpawnTimer(int Milliseconds)
        {
            _spawnTimer.TickTime = Milliseconds;
        }

        /// <summary>
        /// A new list replaces the old one, so a reference taken earlier from WorldObjects still
        /// points at the old objects.
        /// </summary>
        public void ResetObjects()
        {
            _obstacles = new List<BaseObstacle>();
        }

        public void ResetAll()
        {
            // The field is written directly, bypassing the setter's push to each obstacle; the
            // list is replaced on the next line anyway.
            SetSpawnTimer(500);
            _dropSpeed = 275f;
            TargetDropSpeed = 275f;
            ResetObjects();
        }
    }
}
