using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>The battle rules the stage fights rest on, in-process: whom a target filter picks, and how a spell's buff is put on a ship and taken off.</summary>
    public class BattleRuleTests
    {
        /// <summary>A destroyer with a hull of volume hp, of which hp is left.</summary>
        class Ship : DestroyerWarship
        {
            public Ship(float volume, float hp)
            {
                fightProperty = new FightProperty { hpVolume = volume };
                myFightProperty = new FightProperty { hp = hp };
            }
        }

        [Fact]
        public void AFilterByHpPicksAmongTheLivingEnemiesOnly()
        {
            Ship me = new Ship(1000, 1000), mate = new Ship(1000, 0);
            Ship sunk = new Ship(1000, 0), weak = new Ship(1000, 300), strong = new Ship(2000, 1500);
            var mine = new List<AbsWarship> { me, mate };
            var enemies = new List<AbsWarship> { sunk, strong, weak };
            TargetFilterManager filter = TargetFilterManager.GetInstance();
            Assert.Equal(new AbsWarship[] { weak }, filter.Filter(TargetFilterType.EnemyHpLeast, me, mine, enemies));
            Assert.Equal(new AbsWarship[] { strong }, filter.Filter(TargetFilterType.EnemyHpMost, me, mine, enemies));
            Assert.Equal(new AbsWarship[] { me }, filter.Filter(TargetFilterType.SelfAll, me, mine, enemies));
            Assert.Empty(filter.Filter(TargetFilterType.EnemyHpLeast, me, mine, new List<AbsWarship> { sunk }));
        }

        [Fact]
        public void ASpellsBuffAddsToTheShipAndTakingItOffCutsTheHpBackToTheHull()
        {
            Ship ship = new Ship(1000, 1000);
            FightProperty buff = new FightProperty { atk = 200, reduction = 50, hp = 500, hpVolume = 500 };
            buff.AddToSprite(ship);
            buff.AddToSprite(ship);
            Assert.Equal(400, ship.GetBuffAddFightProperty().atk);
            Assert.Equal(100, ship.GetBuffAddFightProperty().reduction);
            ship.GetMyFightProperty().hp = 1800;    // healed while the hull was raised
            buff.RemoveFromSprite(ship);
            buff.RemoveFromSprite(ship);
            Assert.Equal(0, ship.GetBuffAddFightProperty().atk);
            Assert.Equal(1000, ship.GetMyFightProperty().hp);
            Assert.False(ship.isDead);
            ship.GetMyFightProperty().hp = 0;
            Assert.True(ship.isDead);
        }
    }
}
