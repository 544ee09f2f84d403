/*
 * Scripts the game's tutorials as data. It builds two static lists of TutorialSet, and each set is
 * a named, ordered group of TutorialStep entries. Each step pairs a GamePosition with an IsReady
 * predicate and an action delegate. Most LinearSets decide readiness from the current level index
 * or the completed-level count, while NonLinearSets pass -1 after their step list and react to
 * booster progress flags, cleared checkpoints, screen shape or the clock. Actions mostly spawn
 * TipPopup instances through the private ShowTip overloads, and many also flip shared static
 * switches such as ControlAssistant.LockGameControl, booster interactability,
 * RestaurantItemButton.LockButtons, ScreenRotation.AllowLandscape or TooterFeedPopUp.Freeze.
 * Several tips take a close callback that undoes such a switch or hands the position back to
 * TutorialMediator.CheckForStep, so the next step at the same position can be picked up without
 * the player moving elsewhere.
 */
namespace Mediators.Tutorial
{
    using System;
    using System.Collections.Generic;
    using Purchasing;
    using LANTAVAN.Server;
    using UnityEngine;
    using UserInterface;
    using UserInterface.Overlays;
    using UserInterface.System;

    /// <summary>
    /// Holds no instance state. Both lists are static field initializers, so they are built once
    /// when the type is first used, and every delegate reads game state through static mediators
    /// and singletons only when it runs.
    /// </summary>
    public class TutorialData
    {
        /// <summary>
        /// Indexes into the non-linear progress checked by GameStateAssistant.IsNonLinTuteComplete.
        /// </summary>
        public const int UN_SPATULA = 7;
        /// <summary>
        /// The indexes run consecutively from UN_SPATULA at 7 to UN_BLOWTORCH at 14, one for each
        /// BoosterType used by the unlock sets in NonLinearSets. Of these, the booster tip sets
        /// test UN_SPATULA, UN_SWAP, UN_AIRDROP and UN_BLOWTORCH.
        /// </summary>
        public const int UN_FIREWORK = 8;
        public const int UN_POT = 9;
        public const int UN_MATCHBOX = 10;
        public const int UN_SWAP = 11;
        public const int UN_AIRDROP = 12;
        public const int UN_MULTI = 13;
        public const int UN_BLOWTORCH = 14;

        /// <summary>
        /// Set names count from one while the index passed to InLevel counts from zero, so "level1"
        /// tests InLevel(0) and "level10" tests InLevel(9). For the sets that call InLevel, the
        /// integer after the step list equals that same index, except in "level1", which passes -1.
        /// "level1" also passes a delegate that credits 100 standard currency.
        /// </summary>
        public static List<TutorialSet> LinearSets = new List<TutorialSet>
        {
            new TutorialSet("intro", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Title,
                    IsReady = delegate
                    {
                        // Readiness here needs only the title position. The login check sits in
                        // the action, so a player who is already logged in has the action run with
                        // no popup at all.
                        return true;
                    }, 
                    action = delegate
                    {
                        // Is Facebook not authorised?
                        if (SocialModule.SocialMediator.LoggedInToFb() == false)
                        {
                            // If so, spawn a popup to warn the player
                            ShowTip(40, CloseTrigger.HandleSelf);
                        }
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // Tip 0 closes on the next tap. The fly-in and the sound sit in its close
                        // callback, so they start only once the tip is gone.
                        ShowTip(0, CloseTrigger.NextTap, delegate
                        {
                            // Trigger the first time fly in
                            var panel = UnityEngine.Object.FindObjectOfType<LandingPanel>();
                            // FindObjectOfType returns null when no LandingPanel is active. In
                            // that case the fly-in is skipped, but the sound on the following line
                            // still plays.
                            if (panel != null)
                            {
                                panel.PlayFirstFlyIn();
                            }

                            AudioController.Instance.PlaySound("FirstTimeSquareUnlocks", 1, false, 0.1f, 0, 1, false, false, 0.2f);
                        });
                    }
                },
            }),
            new TutorialSet("level1", new List<TutorialStep>
            {
                new TutorialStep
                {                    
                    // Every level-1 step is gated on InLevel(0). The first step fires at GameStart
                    // and the other two at InGame; tips 1 and 2 close on the next match and tip 3
                    // closes on a tap.
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(0);
                    },
                    action = delegate
                    {
						// Control is locked before the tip spawns. The tip gets false for
						// lockGameOnEntry and true for lockGameOnExit, and the darkener is created
						// last with a key specific to this step.
						ControlAssistant.LockGameControl = true;
                        ShowTip(1, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level0A");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(0);
                    },                    
					action = delegate
                    {
						// Same pattern as the GameStart step: lock, NextMatch tip with the (false,
						// true) flag pair, then a darkener with the next key.
						ControlAssistant.LockGameControl = true;
						ShowTip(2, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level0B");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(0);
                    },
                    action = delegate
                    {
                        // The closing level-1 tip passes the reverse pair (true, false), and this
                        // step sets no lock and creates no darkener of its own.
                        ShowTip(3, CloseTrigger.NextTap, true, false);
                    }
                }
            },                             
            -1, () => Bank.CreditCurrency(Currency.Standard, 100), ScreenPos.BottomCenter),
            new TutorialSet("level 2", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        // Level 2 follows the level-1 shape at index 1, with four steps instead of
                        // three.
                        return InLevel(1);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        ShowTip(4, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level1A");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(1);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        // Unlike the NextMatch tips around it, tip 5 closes on a tap. Its close
                        // callback hands InGame straight back to CheckForStep, so the third
                        // level-2 step is looked for as soon as the tip closes.
                        ShowTip(5, CloseTrigger.NextTap, true, true, delegate
                        {
                            CheckForStep(GamePosition.InGame);
                        });
                        TutorialDarkener.Create("Level1B");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(1);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        // Back to a NextMatch tip with the (false, true) pair and darkener key
                        // Level1C, after relocking control.
                        ShowTip(6, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level1C");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(1);
                    },
                    action = delegate
                    {
                        // Final level-2 tip, closed by a tap with the (true, false) pair and no
                        // darkener.
                        ShowTip(7, CloseTrigger.NextTap, true, false);
                    }
                }
            }, 1, null, ScreenPos.BottomCenter),
            new TutorialSet("level3", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        // Level 3 repeats the level-1 layout at index 2: two NextMatch tips with
                        // darkeners, then a tap-closed tip.
                        return InLevel(2);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        ShowTip(8, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level2A");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(2);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        ShowTip(9, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level2B");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(2);
                    },
                    action = delegate
                    {
                        ShowTip(10, CloseTrigger.NextTap, true, false);
                    }
                }
            }, 2, null, ScreenPos.BottomCenter),
            new TutorialSet("restaurant", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
                        // Exact equality: this step is ready only on a Landing visit with exactly
                        // 3 completed levels. At 2 or 4 it does not pass.
                        return CompletedLevels() == 3;
                    },
                    action = delegate
                    {
	                    // StateChange closes the tip when the player leaves Landing, such as by
	                    // tapping the jiggling restaurant.
	                    ShowTip(12, CloseTrigger.StateChange);
	                    // The cast yields null when the current state is not a LandingState. The
	                    // jiggle is then skipped while the tip still shows.
	                    var state = UserInterface.System.StateMachine.State as UserInterface.States.LandingState;
	                    if (state != null)
	                    {
                            state.GetControl<UserInterface.States.LandingControl>().JiggleRestaurant(true);
                        }
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        
                        // Pulsing starts now and is stopped in the
                        // close callback, so every path through this tip turns the pulse off
                        // again.
                        ShowTip(13, CloseTrigger.NextTap, delegate
                        {
                            CheckForStep(GamePosition.Restaurant);
                            // The state is looked up again inside the callback because the
                            // callback runs later, when the tip closes, rather than reusing the
                            // one found below. The null check guards against the state having
                            // changed by then.
                            var restaurantState = UserInterface.System.StateMachine.State as UserInterface.States.RestaurantState;
                            if (restaurantState != null)
                            {
                                restaurantState.GetControl<UserInterface.States.RestaurantControl>().GetStatBar().PulseCapacity(false);
                            }
                        });

                        // The pulse is started only after the tip has been spawned. Both happen
                        // within this one action.
                        var state = UserInterface.System.StateMachine.State as UserInterface.States.RestaurantState;
                        if (state != null)
                        {
                            state.GetControl<UserInterface.States.RestaurantControl>().GetStatBar().PulseCapacity(true);
                        }
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // HandleSelf leaves closing to the tip itself.
                        ShowTip(14, CloseTrigger.HandleSelf, delegate
                        {                            
                            // Tip 14 closes itself, and its callback then asks for the next
                            // Restaurant step.
                            CheckForStep(GamePosition.Restaurant);
                        });
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        ShowTip(15, CloseTrigger.HandleSelf, delegate
                        {
                            // After tip 15 closes, the tracked category button is selected only
                            // when it exists and is not already the current one. Item buttons are
                            // then locked before the next step is requested, so they stay locked
                            // while tip 25 shows and are released in the tip-16 step's action.
                            var button = RestaurantCategoryButton.GetTutorialTracked();

                            if (button != null && RestaurantCategoryButton.GetCurrentlySelected() != button)
                            {
                                button.SelectCategory(false);
                            }
                            RestaurantItemButton.LockButtons = true;
                            CheckForStep(GamePosition.Restaurant);
                        });
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        ShowTip(25, CloseTrigger.NextTap, delegate
                        {
                            // Tip 25 sits between the locking and unlocking of item buttons and
                            // simply chains to the next Restaurant step on a tap.
                            CheckForStep(GamePosition.Restaurant);
                        });
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // Select category
                        var button = RestaurantCategoryButton.GetTutorialTracked();
                        // Same null and already-selected guard as in tip 15's callback, so
                        // SelectCategory runs only when the tracked button exists and is not yet
                        // selected.
                        if (button != null && RestaurantCategoryButton.GetCurrentlySelected() != button)
                        {
                            button.SelectCategory(false);
                        }

						// Coin sorting is overridden before tip 16 spawns and is switched back in
						// the tip's close callback. That ties the override to the life of the tip.
						UserInterface.Overlays.CurrencyBar.Instance.OverrideSorting(UserInterface.Overlays.CurrencyBar.DisplayType.Coins, true);

                        ShowTip(16, CloseTrigger.HandleSelf, delegate
                        {	                        
							UserInterface.Overlays.CurrencyBar.Instance.OverrideSorting(UserInterface.Overlays.CurrencyBar.DisplayType.Coins, false);                            
                            CheckForStep(GamePosition.Restaurant);                            
                        });

                        // Lifts the item-button lock set in tip 15's close callback. This happens
                        // after tip 16 has been spawned.
                        RestaurantItemButton.LockButtons = false;                        
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        ShowTip(17, CloseTrigger.NextTap, delegate
                        {
							UserInterface.States.RestaurantControl.PulseBackButton();
                            CheckForStep(GamePosition.Restaurant);
                        });

                        // Landscape is allowed from here on. The celeb steps set it back to false
                        // before their tips, and the horizontalCamera set needs a landscape screen
                        // after the restaurant checkpoint.
                        ScreenRotation.AllowLandscape = true;
                    }
                }
            }, 3, delegate
            {
                // The set-level delegate looks up a product by ID and purchases it. It then loads
                // the saved restaurant state, stores that product as its Tables entry and saves
                // with a null second argument.
                var product = ProductList.GetProduct("hb.r.tbl.fr.t1");                
                Store.Purchase(product);
                var data = RestaurantStateAssistant.Load();
                // The as-cast stores null in Tables if the product is not a RestaurantProduct.
                data.Tables = product as RestaurantProduct;
                RestaurantStateAssistant.Save(data, null);
            }),
            new TutorialSet("level4", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(3);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        // The level-4 GameStart tip passes (false, false) for the two lock flags,
                        // unlike the (false, true) used by levels 1 to 3.
                        ShowTip(19, CloseTrigger.NextMatch, false, false);
                        TutorialDarkener.Create("Level3A");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.WinPopup,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // Coroutiner delays the spawn by 2.5 seconds after the WinPopup position
                        // is reached. Tip 26 is spawned with concurrent set to true.
                        Coroutiner.WaitTimeThenAction(delegate
                        {
                            ShowTip(26, CloseTrigger.NextTap, false, false, null, true);
                        }, 2.5f);
                    }
                }
            }, 3, null, ScreenPos.BottomCenter),
            new TutorialSet("level5", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(4);
                    },
                    action = delegate
                    {
                        // Boosters are disabled before control is locked. They are turned back on
                        // in tip 22's close callback, and also by the set-level delegate passed
                        // after the 0.
                        UserInterface.States.GameControl.SetBoostersInteractable(false);
                        ControlAssistant.LockGameControl = true;
                        ShowTip(20, CloseTrigger.NextMatch, false, true);
                        TutorialDarkener.Create("Level4A");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(4);
                    },
                    action = delegate
                    {
                        // Tip 21 sets no lock itself and passes (false, false), with the second
                        // darkener key.
                        ShowTip(21, CloseTrigger.NextMatch, false, false);
                        TutorialDarkener.Create("Level4B");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(4);
                    },
                    action = delegate
                    {
                        // Re-enables boosters once the last level-5 tip is dismissed by a tap.
                        ShowTip(22, CloseTrigger.NextTap, false, false, delegate
                        {
                            UserInterface.States.GameControl.SetBoostersInteractable(true);
                        });
                    }
                }
            }, 4, null, ScreenPos.BottomCenter, 0, delegate
            {
                // A second path to re-enabling boosters, passed to TutorialSet together with the
                // value 0.
                UserInterface.States.GameControl.SetBoostersInteractable(true);
            }),
            new TutorialSet("spatula", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(5);
                    },
                    action = delegate
                    {
                        // The spatula set opens like level 5: boosters off and control locked,
                        // then tip 23 closes on a tap. Its callback hands InGame back to
                        // CheckForStep.
                        UserInterface.States.GameControl.SetBoostersInteractable(false);
                        ControlAssistant.LockGameControl = true;
                        ShowTip(23, CloseTrigger.NextTap, true, true, delegate
                        {
                            CheckForStep(GamePosition.InGame);
                        });
                        TutorialDarkener.Create("Level5A");
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.InGame,
                    IsReady = delegate
                    {
                        return InLevel(5);
                    },
                    action = delegate
                    {
                        // Control is unlocked before tip 24, which closes on the next match.
                        // Boosters return in that tip's close callback.
                        ControlAssistant.LockGameControl = false;
                        ShowTip(24, CloseTrigger.NextMatch, false, false, delegate
                        {
                            UserInterface.States.GameControl.SetBoostersInteractable(true);
                        });
                        TutorialDarkener.Create("Level5B");
                    }
                }
            }, 5),
            new TutorialSet("firework", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        // Several single-step PostGame sets in this list share this empty-action
                        // shape. The popup for each sits in a matching "...Unlock" set in
                        // NonLinearSets.
                        return InLevel(7);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 7),
            new TutorialSet("level10", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(9);
                    },
                    action = delegate
                    {
                        // The currency bar is shown before the reward popup spawns. The popup's
                        // callback sets the particle origin before crediting 50 premium currency,
                        // then reports the same 50 to analytics.
                        CurrencyBar.Instance.Show(true);
                        PopupMachine.Spawn(new RewardPopup("Reward_Diamond", delegate
                        {
                            UserInterface.Global.PremiumCurrencyDisplay.SetParticleSource(new Vector3(0.66f, 2.5f, 9.5f));
                            Bank.CreditCurrency(Currency.Premium, 50);
                            AnalyticsMediator.FireReceivedCurrency(Currency.Premium.ToString(), 50, string.Empty, "Reward");
                        }, 50));

                        // CheckRatePopup runs right after the reward popup is spawned, not from
                        // its callback.
                        RateRequestPopup.CheckRatePopup(true);
                    }
                }
            }, 9, delegate
            {
                // Separate from the 50 premium granted by the reward popup's callback: this
                // set-level delegate credits 50 premium and 200 standard currency.
                Bank.CreditCurrency(Currency.Premium, 50);
                Bank.CreditCurrency(Currency.Standard, 200);
            }),
            new TutorialSet("celeb", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // Freeze is set before the feed message is triggered. It stays on until
                        // tip 28's close callback clears it, so the flag spans two steps.
                        TooterFeedPopUp.Freeze = true;
                        FeedHandler.Instance.TriggerFeedMessage(5001, true);
                        // One second later, CheckForStep(Landing) is called again so the second
                        // Landing step, tip 28, can follow without a position change.
                        Coroutiner.WaitTimeThenAction(delegate
                        {
                            CheckForStep(GamePosition.Landing);
                        }, 1.0f);
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // StateChange closes tip 28 when the player leaves Landing, and that close
                        // is what clears Freeze.
                        ShowTip(28, CloseTrigger.StateChange, delegate
                        {
                            TooterFeedPopUp.Freeze = false;
                        });
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Celeb,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        // Landscape is switched off before each celeb tip, undoing the restaurant
                        // set's AllowLandscape. Tip 29 closes itself and then requests the next
                        // Celeb step.
                        ScreenRotation.AllowLandscape = false;
                        ShowTip(29, CloseTrigger.HandleSelf, delegate
                        {
                            CheckForStep(GamePosition.Celeb);
                        }, true);
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Celeb,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        ScreenRotation.AllowLandscape = false;
                        // Binds to the first ShowTip overload: null onRemove and concurrent set to
                        // true.
                        ShowTip(30, CloseTrigger.NextTap, null, true);
                    }
                }
            }, 10),
            new TutorialSet("pot", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(11);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 11),
            new TutorialSet("matchbox", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(13);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 13),
            new TutorialSet("notification", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
                        // Exact equality: the prompt only appears if Landing is reached when
                        // exactly 15 levels are complete.
                        return CompletedLevels() == 15;
                    },
                    action = delegate
                    {
                        // Spawns the notifications popup with no tip or lock.
                        PopupMachine.Spawn(new NotificationsPopup());
                    }
                }
            }, 14),
            new TutorialSet("swap", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(17);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 17),
            new TutorialSet("airdrop", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(21);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 21),
            new TutorialSet("level30", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(29);
                    },
                    action = delegate
                    {
                        // Calls PopupMachine.Spawn directly with no concurrent argument, rather
                        // than going through ShowTip.
                        PopupMachine.Spawn(new TipPopup(31, CloseTrigger.NextTap));
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.SpecialDropped,
                    IsReady = delegate
                    {
                        return InLevel(29);
                    },
                    action = delegate
                    {
                        // Both SpecialDropped steps share one position. The third step differs
                        // from this one only by the DroppablesRemaining check.
                        PopupMachine.Spawn(new TipPopup(32, CloseTrigger.ShortDelay));
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.SpecialDropped,
                    IsReady = delegate
                    {
                        // For example, with 5 droppables remaining this step is not ready; with 3
                        // or fewer it is.
                        return InLevel(29) && MatchMediator.DroppablesRemaining() <= 3;
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new TipPopup(33, CloseTrigger.ShortDelay));
                    }
                }
            }, 29),
            new TutorialSet("multi", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(32);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 32),
            new TutorialSet("blowtorch", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InLevel(35);
                    },
                    action = delegate
                    {
                        // Don't do anything on post here, the unlock tut handles it
                    }
                }
            }, 35),
            new TutorialSet("burnerIntro", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(91);
                    },
                    action = delegate
                    {
                        ControlAssistant.LockGameControl = true;
                        // TutorialDarkener.Remove is passed as the close callback, so the darkener
                        // created on the next line is removed when tip 41 closes. The darkener is
                        // created after the tip is spawned.
                        ShowTip(41, CloseTrigger.NextTap, true, false, TutorialDarkener.Remove);
                        TutorialDarkener.Create("Level92A");
                    }
                }
            }, 91),
            new TutorialSet("bombObjective", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return InLevel(134);
                    },
                    action = delegate
                    {
                        // Tip 42 uses the (true, false) pair with no lock or darkener.
                        ShowTip(42, CloseTrigger.NextTap, true, false);
                    }
                }
            }, 134),
        };

        /// <summary>
        /// Every set in this list passes -1 after its step list. Readiness comes from current
        /// state, such as flags, checkpoints, screen size, the clock or the level index, rather
        /// than a fixed sequence.
        /// </summary>
        public static List<TutorialSet> NonLinearSets = new List<TutorialSet>
        {
            new TutorialSet("celebUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Celeb,
                    IsReady = delegate
                    {
                        // Ready only when exactly one celebrity is unlocked and the visiting
                        // celebrity's chosen celebrity has id 0. The null checks come first, so &&
                        // stops before .id is read; with a count of 2 it is false whoever is
                        // visiting.
                        var count = CelebrityHandler.CelebsUnlocked.Count;
                        var visiting = CelebrityHandler.VisitingCelebrity != null && CelebrityHandler.VisitingCelebrity.chosenCelebrity != null && CelebrityHandler.VisitingCelebrity.chosenCelebrity.id == 0;
                        return count == 1 && visiting;
                    },
                    action = delegate
                    {
                        ShowTip(36, CloseTrigger.NextTap, delegate
                        {
                            // Push up the next point a touch
                            Coroutiner.WaitTimeThenAction(delegate
                            {
                                CheckForStep(GamePosition.Celeb);
                            }, 0.4f);
                        }, true);
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.Celeb,
                    IsReady = delegate
                    {
                        return true;
                    },
                    action = delegate
                    {
                        ShowTip(37, CloseTrigger.NextTap, delegate
                        {
                            // Tip 37's close callback starts the "celebWallBack" jiggle and pulses
                            // the back button. It requests no further step.
                            GlobalJiggleTrigger.StartJiggle("celebWallBack");
							UserInterface.States.RestaurantControl.PulseBackButton();
                        }, true);
                    }
                }
            }, -1),
            new TutorialSet("celebCamera", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.RestaurantFromCelebWall,
                    IsReady = delegate
                    {
                        // "celeb" is the name of the linear set "celeb", so this waits for that
                        // checkpoint. The two steps here fire at different positions, one from the
                        // wall and one from the popup.
                        return TutorialMediator.CheckPointsCleared.Contains("celeb");
                    },
                    action = delegate
                    {
                        ScreenRotation.AllowLandscape = false;
                        ShowTip(39, CloseTrigger.HandleSelf, null, true);
                    }
                },
                new TutorialStep
                {
                    GamePosition = GamePosition.RestaurantFromCelebPopup,
                    IsReady = delegate
                    {
                        // Needs only some visiting celebrity, with no id check, unlike
                        // celebUnlock.
                        return CelebrityHandler.VisitingCelebrity != null;
                    },
                    action = delegate
                    {
                        ShowTip(38, CloseTrigger.HandleSelf, null, true);
                    }
                }
            }, -1),
            new TutorialSet("horizontalCamera", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Restaurant,
                    IsReady = delegate
                    {
                        // Needs the "restaurant" checkpoint and a screen wider than tall. For
                        // example, 1920×1080 passes, while 1080×1920 or a square screen does not.
                        return TutorialMediator.CheckPointsCleared.Contains("restaurant") && Screen.width > Screen.height;
                    },
                    action = delegate
                    {
                        ShowTip(18, CloseTrigger.NextTap);
                    }
                }
            }, -1),
            new TutorialSet("spatulaTutTip", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        // The booster tips form a chain. Each set is ready once its own flag is
                        // complete and returns early once the next flag (swap, airdrop, blowtorch)
                        // is complete. With only the spatula and swap flags set, only swapTutTip
                        // calls ShowBoosterTutTip. This first set also needs the "spatula"
                        // checkpoint.
                        return GameStateAssistant.IsNonLinTuteComplete(UN_SPATULA) && TutorialMediator.CheckPointsCleared.Contains("spatula");
                    },
                    action = delegate
                    {
                        if (GameStateAssistant.IsNonLinTuteComplete(UN_SWAP))
                        {
                            return;
                        }

                        UserInterface.States.GameControl.ShowBoosterTutTip("boosterSpatulaDesc");
                    }
                }
            }, -1),
            new TutorialSet("swapTutTip", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return GameStateAssistant.IsNonLinTuteComplete(UN_SWAP);
                    },
                    action = delegate
                    {
                        // Stops showing the swap tip once the airdrop flag is complete.
                        if (GameStateAssistant.IsNonLinTuteComplete(UN_AIRDROP))
                        {
                            return;
                        }

                        UserInterface.States.GameControl.ShowBoosterTutTip("boosterSwapDesc");
                    }
                }
            }, -1),
            new TutorialSet("airdropTutTip", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return GameStateAssistant.IsNonLinTuteComplete(UN_AIRDROP);
                    },
                    action = delegate
                    {
                        // Stops showing the airdrop tip once the blowtorch flag is complete.
                        if (GameStateAssistant.IsNonLinTuteComplete(UN_BLOWTORCH))
                        {
                            return;
                        }

                        UserInterface.States.GameControl.ShowBoosterTutTip("boosterAirdropDesc");
                    }
                }
            }, -1),
            new TutorialSet("blowtorchTutTip", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        return GameStateAssistant.IsNonLinTuteComplete(UN_BLOWTORCH);
                    },
                    action = delegate
                    {
                        // The last link in the chain ends on a level count instead: at 40
                        // completed levels the tip still shows, and at 41 it does not.
                        if (CompletedLevels() > 40)
                        {
                            return;
                        }

                        UserInterface.States.GameControl.ShowBoosterTutTip("boosterBlowtorchDesc");
                    }
                }
            }, -1),
            new TutorialSet("spatulaUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        // InOrAboveLevel uses >=, so any PostGame at index 3 or higher satisfies
                        // it, at 3 and at 10 alike. Each unlock set passes the booster name, its
                        // BoosterType and 3 to the popup.
                        return InOrAboveLevel(3);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Spatula", BoosterType.Spatula, 3));
                    }
                }
            }, -1),
            new TutorialSet("fireworkUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        // Same unlock pattern at index 6 for the firework booster.
                        return InOrAboveLevel(6);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Firework", BoosterType.Firework, 3));
                    }
                }
            }, -1),
            new TutorialSet("potUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InOrAboveLevel(12);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Pot", BoosterType.Pot, 3));
                    }
                }
            }, -1),
            new TutorialSet("matchboxUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InOrAboveLevel(15);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Matchbox", BoosterType.Matchbox, 3));
                    }
                }
            }, -1),
            new TutorialSet("swapUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InOrAboveLevel(26);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Swap", BoosterType.Swap, 3));
                    }
                }
            }, -1),
            new TutorialSet("airdropUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InOrAboveLevel(30);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Airdrop", BoosterType.Airdrop, 3));
                    }
                }
            }, -1),
            new TutorialSet("multiUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        // The unlock sets are listed by booster, not by threshold: this one tests
                        // 21, between the swap (26) and airdrop (30) entries above and the
                        // blowtorch (36) entry below.
                        return InOrAboveLevel(21);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Multi", BoosterType.Multi, 3));
                    }
                }
            }, -1),
            new TutorialSet("blowtorchUnlock", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.PostGame,
                    IsReady = delegate
                    {
                        return InOrAboveLevel(36);
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new BoosterUnlockedPopup("Blowtorch", BoosterType.Blowtorch, 3));
                    }
                }
            }, -1),
            new TutorialSet("oldTutorialTransfer", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Transfer,
                    IsReady = delegate
                    {
                        // Always ready at the Transfer position, and passes all work to
                        // TutorialMediator.TransferOldTutorialBoosters.
                        return true;
                    },
                    action = delegate
                    {
                        TutorialMediator.TransferOldTutorialBoosters();
                    }
                }
            }, -1),
            new TutorialSet("newMexicoContent", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
                        // Needs at least 17 completed levels and no pending chapter intro. Unlike
                        // the exact check in "notification", >= keeps it ready on later Landing
                        // visits as well.
                        return CompletedLevels() >= 17 && !ChapterMediator.ShowChapterIntro;
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new MajorUpdatePopup("UI_MexicoUpdate"));
                    }
                }
            }, -1),
            new TutorialSet("christmasTreeReward", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.Landing,
                    IsReady = delegate
                    {
	                    // Reads the local clock through DateTime.Now. The step is ready only in
	                    // month 12 of the hard-coded year, with at least 4 completed levels and no
	                    // chapter intro pending.
	                    var month = DateTime.Now.Month;
                        var year = DateTime.Now.Year;
                        return month == 12 && year == 2016 && CompletedLevels() >= 4 && !ChapterMediator.ShowChapterIntro;
                    },
                    action = delegate
                    {
                        PopupMachine.Spawn(new RewardPopup("Reward_Christmas", delegate
                        {
                            // The reward callback records a durable purchase by its ID through
                            // WalletAssistant.
                            WalletAssistant.AddDurablePurchase("hb.r.ftr.md.ctree");
                        }, "rewardChristmas"));
                    }
                }
            }, -1),
            new TutorialSet("firstBombMixObjective", new List<TutorialStep>
            {
                new TutorialStep
                {
                    GamePosition = GamePosition.GameStart,
                    IsReady = delegate
                    {
                        // Tip 43 uses the same (true, false) pair as tip 42.
                        return InLevel(152);
                    },
                    action = delegate
                    {
                        ShowTip(43, CloseTrigger.NextTap, true, false);
                    }
                }
            }, -1),
        };

        /// <summary>
        /// Builds a TipPopup from an index, a close trigger and an optional close callback. A call
        /// with a delegate or null as its third argument binds here, because null cannot convert to
        /// bool; ShowTip(30, NextTap, null, true) is one example.
        /// </summary>
        private static void ShowTip(int index, CloseTrigger trigger, Action onRemove = null, bool concurrent = false)
        {
            PopupMachine.Spawn(new TipPopup(index, trigger, onRemove), concurrent);
        }

        /// <summary>
        /// Chosen whenever the third argument is a bool. Both lock flags go straight to the
        /// TipPopup constructor, and concurrent goes to PopupMachine.Spawn as in the other
        /// overload.
        /// </summary>
        private static void ShowTip(int index, CloseTrigger trigger, bool lockGameOnEntry, bool lockGameOnExit, Action onRemove = null, bool concurrent = false)
        {
            PopupMachine.Spawn(new TipPopup(index, trigger, lockGameOnEntry, lockGameOnExit, onRemove), concurrent);
        }

        private static void DebugCompleteLevel(int level)
        {
            // Completes the given level through ProgressionMediator with the arguments 999999 and
            // 3, then credits 100 standard currency.
            ProgressionMediator.CompleteLevel(level, 999999, 3);
            Bank.CreditCurrency(Currency.Standard, 100);
        }

        private static void CheckForStep(GamePosition gamePosition)
        {
            // Forwards to TutorialMediator.CheckForStep. Close callbacks in both lists use it to
            // have steps at the given position checked again.
            TutorialMediator.CheckForStep(gamePosition);
        }

        private static bool InLevel(int level)
        {
            // Exact equality on the zero-based CurrentLevelIndex, so InLevel(0) serves the set
            // named "level1".
            return MatchMediator.CurrentLevelIndex == level;
        }

        private static bool InOrAboveLevel(int level)
        {
            // Same index as InLevel but with >=, so the check stays true at every later level.
            return MatchMediator.CurrentLevelIndex >= level;
        }

        private static int CompletedLevels()
        {
            // The sets compare this count with ==, >= and > in different places; "restaurant" and
            // "notification" use exact equality.
            return ProgressionMediator.GetCompletedLevels();
        }
    }
}
