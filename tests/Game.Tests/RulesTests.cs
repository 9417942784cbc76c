/*
 * Checks the shared services one at a time, mostly by calling them directly. The Localizer loads
 * twelve English entries, and a missing key returns a message naming it. AudioManager plays only a
 * clip of its current group on a source it knows, and loading the gameplay scene switches that
 * group. The safe area becomes anchors, GameStateManager stays single, and UnityPool reuses
 * objects. MasterDataManager caches one holder per type, and FormatTime pads its parts.
 */
using System.Reflection;
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using Hopscotch.Common.MasterData;
using Hopscotch.Common.Pool;
using Hopscotch.Common.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class RulesTests : PlayerTest
    {
        [Fact]
        public void TheLocalizerGivesEnglishTextAndNamesAMissingKey()
        {
            // The load message is printed during start-up, so it is found in the output kept since
            // then.
            Assert.Contains("English Data loaded, dictionary contains: 12 entries", Output);
            Assert.Equal("Warning", Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.WARNING));
            Assert.Equal("Key: 'MISSING' not found!", Localizer.GetInstance().GetLocalizedValue("MISSING"));
        }

        [Fact]
        public void AudioPlaysOnlyAClipOfTheGroupOnAnExistingSource()
        {
            var audio = ManagerFactory.Get<AudioManager>();
            // Each call gives only what that single Play printed; an empty string means nothing
            // played.
            string Play(string source, string clip, string group = null) => Played(() => audio.Play(source, clip, group));

            Assert.Equal("Common plays MenuNavigation\n", Play("Common", "MenuNavigation"));
            // An unknown clip, an unknown source, or a clip outside the named group each print
            // nothing.
            Assert.Empty(Play("Common", "Whistle"));
            Assert.Empty(Play("Speaker", "MenuNavigation"));
            Assert.Empty(Play("GameplayNormal", "MenuNavigation", AudioConstants.GAMEPLAY_GROUP));
            Assert.Equal("GameplayNormal plays GameplayNavigation\n", Play("GameplayNormal", "GameplayNavigation", AudioConstants.GAMEPLAY_GROUP));
        }

        [Fact]
        public void AGameplaySceneLoadsTheGameplayAudioGroup()
        {
            // Registers an empty scene under the gameplay name so that LoadScene has something to
            // load.
            Engine.AddScene(GlobalConstants.GAME_PLAY, () => { });
            SceneManager.LoadScene(GlobalConstants.GAME_PLAY);
            var audio = ManagerFactory.Get<AudioManager>();

            // After that load, Common no longer plays MenuNavigation but does play
            // GameplayNavigation.
            Assert.Empty(Played(() => audio.Play("Common", "MenuNavigation")));
            Assert.Equal("Common plays GameplayNavigation\n", Played(() => audio.Play("Common", "GameplayNavigation")));
        }

        [Fact]
        public void TheSafeAreaBecomesTheAnchors()
        {
            Run("safearea 0 100 1080 1700");
            var safeArea = (RectTransform)GameObject.Find("SafeArea").transform;
            // The rect (x 0, y 100, w 1080, h 1700) divided by a 1080×1920 screen gives min
            // (0/1080, 100/1920). The max is ((0+1080)/1080, (100+1700)/1920) = (1, 1800/1920).
            Assert.Equal(new Vector2(0f, 100f / 1920f), safeArea.anchorMin);
            Assert.Equal(new Vector2(1f, 1800f / 1920f), safeArea.anchorMax);
        }

        [Fact]
        public void GameStateManagerSetsQualityKeepsOneInstanceAndSwitchesTheLog()
        {
            // Start-up leaves the quality level at 3.
            Assert.Equal(3, QualitySettings.GetQualityLevel());

            var first = GameStateManager.GetInstance();
            var second = new GameObject("Second").AddComponent<GameStateManager>();
            // A second GameStateManager compares equal to null at once, and GetInstance still
            // gives the first one.
            Assert.True(second == null);
            Assert.Same(first, GameStateManager.GetInstance());

            Engine.Reset();
            var state = new GameObject("State");
            // The object is kept inactive until the private isLogEnabled field is set by
            // reflection. Activating it then lets the component act on false, and Debug.Log prints
            // nothing.
            state.SetActive(false);
            typeof(GameStateManager).GetField("isLogEnabled", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(state.AddComponent<GameStateManager>(), false);
            state.SetActive(true);
            Assert.Empty(Played(() => Debug.Log("hidden")));
        }

        [Fact]
        public void UnityPoolHandsBackAPooledObjectUnlessItIsActive()
        {
            var prefab = new GameObject("Prefab");
            prefab.SetActive(false);
            var home = new GameObject("Home").transform;
            // The prefab is inactive, the pool is given 2 as its size, and Home is the parent for
            // pooled objects.
            var pool = new UnityPool(prefab, 2, home);

            var made = pool.Get<GameObject>();
            Assert.Equal("Prefab(Clone)", made.name);
            // Adding an object back deactivates it and moves it under Home.
            pool.Add(made);
            Assert.False(made.activeSelf);
            Assert.Same(home, made.transform.parent);

            var user = new GameObject("User").transform;
            Assert.Same(made, pool.Get<GameObject>(user));
            Assert.True(made.activeSelf);
            Assert.Same(user, made.transform.parent);
            // The same object comes back active, under the given parent, with a scale of one.
            Assert.Equal(Vector3.one, made.transform.localScale);

            pool.Add(made);
            made.SetActive(true);
            // An object that was added back but then made active is not handed out again; Get
            // gives another one.
            Assert.NotSame(made, pool.Get<GameObject>());
        }

        [Fact]
        public void MasterDataManagerKeepsOneOfEachTypeUntilRemoved()
        {
            var manager = ManagerFactory.Get<MasterDataManager>();
            var data = manager.Get<ResourcesMasterData<AudioGroupMasterData>>();
            Assert.Same(data, manager.Get<ResourcesMasterData<AudioGroupMasterData>>());
            var groups = data.GetResource(GlobalConstants.AUDIO_GROUP_MASTER_DATA_PATH);
            // The second GetResource gives the same data as the first, even for a different path.
            Assert.Same(groups, data.GetResource("elsewhere"));

            manager.Remove<ResourcesMasterData<AudioGroupMasterData>>();
            // Remove empties the old holder's data, and the next Get makes a new holder.
            Assert.Null(data.GetData());
            Assert.NotSame(data, manager.Get<ResourcesMasterData<AudioGroupMasterData>>());
        }

        [Fact]
        public void FormatTimePadsHoursMinutesAndSeconds()
        {
            // The arguments are seconds, minutes and hours, so (5, 3, 7) reads back as 07:03:05
            // with each part padded to two digits.
            Assert.Equal("07:03:05", Utilities.FormatTime(5, 3, 7));
        }
    }
}
