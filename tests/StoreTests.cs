/*
 * Drives the store from the home scene: its tabs and the items listed from StoreSettings, buying
 * with coins through Wallet, and equipping and unequipping transforms. It also checks how bought
 * items change Jim once a mission starts. Coins are seeded through the save, clicks go through
 * Game.Play, and results are read from the wallet, Game.Save, the screen text and Jim's
 * controller.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        /// <summary>
        /// Opens home with the given coin balance already written into the save.
        /// </summary>
        private static Game HomeWithCoins(decimal coins) => Game.WithSave(save => save.CoinsAmount = coins);

        [Fact]
        public void StoreOpensOnItsTabsWithTheItemsOfTheSettings()
        {
            var game = new Game().Play("click StoreButton", "wait 0.1");
            string screen = game.Screen;
            Assert.Contains("Title: Rollers", screen);
            Assert.Contains("Description: Jim rides a skateboard.", screen);
            Assert.Contains("Price: 150", screen);
            Assert.DoesNotContain("Title: Cap", screen);

            // Each tab lists only its own items: the first shows Rollers and not Cap, the second
            // the reverse, and the coins store shows coin packs priced in money.
            game.Play("click StoreTab1");
            Assert.Contains("Title: Cap", game.Screen);
            Assert.DoesNotContain("Title: Rollers", game.Screen);

            game.Play("click StoreClose", "click CoinsStoreButton");
            Assert.Contains("Title: 1000 coins", game.Screen);
            Assert.Contains("Price: 0.99", game.Screen);
            Assert.DoesNotContain("Title: Cap", game.Screen);
        }

        [Fact]
        public void BuyingWithEnoughCoinsDebitsSavesAndOffersEquip()
        {
            // Starting from 100 coins, the first item leaves 50, so it costs 50; both the debit
            // and the purchase id survive a reload from the file.
            var game = HomeWithCoins(100).Play("click StoreButton", "wait 0.1", "click Buy");
            Assert.Equal(50, Wallet.Instance.Amount);
            Assert.Equal("50", game.Text("CoinsAmount"));
            Assert.Contains("transform_rollers", Game.Save.Purchases);
            Assert.Contains("[button Equip]", game.Screen);
            PlayerStatistic.Instance.Load();
            Assert.Equal(50, Game.Save.CoinsAmount);
            Assert.Contains("transform_rollers", Game.Save.Purchases);
        }

        [Fact]
        public void BuyingWithTooFewCoinsShowsTheMessageBoxAndChangesNothing()
        {
            // The second item costs more than the 60 coins held, so balance and purchases stay
            // unchanged and a message box explains why until Continue closes it.
            var game = HomeWithCoins(60).Play("click StoreButton", "wait 0.1", "click Buy#2");
            Assert.Equal(60, Wallet.Instance.Amount);
            Assert.Empty(Game.Save.Purchases);
            Assert.Contains("Not enough coins", game.Text("MessageDescription"));
            game.Play("click MessageBoxContinue", "wait 0.1");
            Assert.Null(game.Text("MessageDescription"));
        }

        [Fact]
        public void BuyingABoughtItemThrows()
        {
            HomeWithCoins(100).Play("click StoreButton", "wait 0.1", "click Buy");
            StoreItemAbilitie rollers = StoreSettings.Instance.Abilities.First(a => a.Id == "transform_rollers");
            // Buying an item already owned throws a plain Exception and takes no more coins.
            Assert.Throws<Exception>(() => rollers.Buy(() => { }, () => { }));
            Assert.Equal(50, Wallet.Instance.Amount);
        }

        [Fact]
        public void OneTransformIsEquippedPerGroupAndBecomesJimsLook()
        {
            // With 200 coins both transforms are bought; equipping the second replaces the first,
            // so the save keeps one JIM_TRANSFORM entry and the screen shows one equipped marker.
            var game = HomeWithCoins(200).Play("click StoreButton", "wait 0.1", "click Buy", "click Buy", "click Equip");
            Assert.Contains("Equipped <equipped>", game.Screen);
            game.Play("click Equip");
            var equipped = Game.Save.EquippedAbilities.Single(a => a.Type == AbilitiesTypes.JIM_TRANSFORM);
            Assert.Equal("transform_skate", equipped.Id);
            Assert.Single(game.Screen.Split('\n'), l => l == "Equipped <equipped>");
            Assert.Contains("[button Unequip]", game.Screen);

            // The equipped skate transform is the look Jim starts the mission with.
            game.Play("click StoreClose").StartMission();
            game.NoErrors();
            Assert.Contains("JimTransform~Skate <jim_skate>", game.Screen);
            Assert.Equal(Jim.Transfroms.Skate, Game.Jim.Controller.GetCurrentTransform());
        }

        [Fact]
        public void UnequippingGivesJimTheBaseLookAgain()
        {
            var game = HomeWithCoins(100).Play("click StoreButton", "wait 0.1", "click Buy", "click Equip", "click Unequip");
            Assert.Empty(Game.Save.EquippedAbilities);
            Assert.Contains("[button Equip]", game.Screen);
            game.Play("click StoreClose").StartMission();
            Assert.Equal("JimTransform~Base", Game.Jim.Controller.gameObject.name);
        }

        [Fact]
        public void ABoughtBehaviourJoinsJimInTheNextMission()
        {
            // The third item is a behaviour: Jim starts the mission immortal, and after 3.5
            // seconds both the immortality and the behaviour object are gone.
            var game = HomeWithCoins(150).Play("click StoreButton", "wait 0.1", "click Buy#3", "click StoreClose").StartMission();
            Transform behaviours = Game.Field<Transform>(Game.Jim.Controller, "_behaviorsContainer");
            Assert.NotNull(behaviours.GetComponentInChildren<JimImmortalBehavior>());
            Assert.True(Game.Jim.Controller.CreatureObject.Immortal);
            game.Play("wait 3.5");
            Assert.False(Game.Jim.Controller.CreatureObject.Immortal);
            Assert.Null(behaviours.GetComponentInChildren<JimImmortalBehavior>());
        }

        [Fact]
        public void BuyingACoinPackShowsLoadingAndLogsTheProductId()
        {
            // Buying a coin pack only shows the loading text and logs its product id; no coins
            // arrive without a completed purchase.
            var game = new Game().Play("click CoinsStoreButton", "wait 0.1", "click Buy");
            Assert.Equal("Loading...", game.Text("LoadingText"));
            Assert.True(game.LogHas("coins_1000"));
            Assert.Equal(0, Wallet.Instance.Amount);
        }
    }
}
