/*
 * Sets up a memory box round. Awake clears state, resets the chest slot and creates one pool per
 * item prefab and one per memory prefab. When the memory box scene loads, StartGame spawns
 * draggable items, with sprites given by spawn order, and a fixed number of empty memories under
 * the chest. Each drop on the chest raises MemoryChestSlot's event, and OnMemoryAdded copies the
 * dropped item's sprite into the memory at the chest's static index. That index wraps at the limit
 * reported by GetMemoryCollectLimit, so later drops overwrite earlier memories in turn.
 */
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using Hopscotch.Common.Pool;
using Hopscotch.Common.Utilities;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Gameplay Manager
/// This should be the main manager of the gameplay if there is any
/// </summary>
namespace Hopscotch.Gameplay.MemoryBox
{
    internal class GameplayManager : MonoBehaviour
    {
        [SerializeField] private GameplayUIManager _gameplayUIManager;
        [SerializeField] private RectTransform _itemContent;
        [SerializeField] private MemoryChestSlot _memoryChestSlot;

        [SerializeField] private List<DraggableItem> _itemPrefabs;
        [SerializeField] private List<Sprite> _sprites;
        [SerializeField] private List<DraggableItem> _spawnedItems;

        [SerializeField] private List<Memory> _memoryPrefabs;
        [SerializeField] private List<Memory> _memories;

        [SerializeField] private ushort _maxItems = 7;
        /// <summary>
        /// Sets the number of memories spawned and the point where MemoryChestSlot wraps its index.
        /// With 6, the index cycles 0 through 5.
        /// </summary>
        [SerializeField] private ushort _memoriesLimit = 6;

        private Dictionary<int, List<DraggableItem>> _spawnedItemsDict;
        private Dictionary<int, List<Memory>> _spawnedMemoriesDict;

        private Dictionary<int, UnityPool> _itemsPool;
        private Dictionary<int, UnityPool> _memoriesPool;

        #region Private Functions

        #region MonoBehavior Inheritance

        private void Awake()
        {
            // Reset also zeroes the chest's static index, so drops start again at the first memory
            // each time this manager wakes.
            Reset();
            InitializePools();
        }

        private void OnEnable()
        {
            SceneLoadManager.onSceneLoadedEvent += OnSceneLoaded;
            // Paired with the removal in OnDisable, so a disabled manager stops receiving drops.
            MemoryChestSlot.onMemoryAddedEvent += OnMemoryAdded;
        }

        private void Start()
        {
        }

        private void OnDisable()
        {
            SceneLoadManager.onSceneLoadedEvent -= OnSceneLoaded;
            MemoryChestSlot.onMemoryAddedEvent -= OnMemoryAdded;
        }
        #endregion

        void InitializePools()
        {
            //Initialize Items
            _spawnedItemsDict = new Dictionary<int, List<DraggableItem>> ();
            _spawnedItems = new List<DraggableItem>();

            _itemsPool = new Dictionary<int, UnityPool>();
            for (int i = 0; i < _itemPrefabs.Count; i++)
            {
                var list = new List<DraggableItem> { };
                _spawnedItemsDict.Add(i, list);

                var pool = new UnityPool(_itemPrefabs[i].gameObject, _itemPrefabs.Count, _itemContent.transform);
                _itemsPool.Add(i, pool);
            }

            //Initialize Memory
            _spawnedMemoriesDict = new Dictionary<int, List<Memory>>();
            _memories = new List<Memory>();

            _memoriesPool = new Dictionary<int, UnityPool>();
            for (int i = 0; i < _memoryPrefabs.Count; i++)
            {
                var list = new List<Memory> { };
                _spawnedMemoriesDict.Add(i, list);

                // Memories are pooled under the chest slot's transform, not under _itemContent.
                var pool = new UnityPool(_memoryPrefabs[i].gameObject, _memoryPrefabs.Count, _memoryChestSlot.transform);
                _memoriesPool.Add(i, pool);
            }
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (!scene.name.Equals(GlobalConstants.MEMORY_BOX)) { return; }
            StartGame();
        }

        private void OnMemoryAdded(DraggableItem draggableItem)
        {
            Debug.Log("On memory added");
            // The event fires before MemoryChestSlot increments its index, so this is the slot
            // being filled. It must be below _memories.Count.
            _memories[MemoryChestSlot.MemoryIndex].SetSprite(draggableItem.GetSprite()); //Set sprite
            // Feeding the memory's own new sprite back in renames the memory and fades its image
            // to half opacity showing that sprite.
            _memories[MemoryChestSlot.MemoryIndex].UpdateData(_memories[MemoryChestSlot.MemoryIndex]?.GetSprite(), MemoryChestSlot.MemoryIndex);
        }

        private GameObject FetchItem()
        {
            DraggableItem obj = null;
            int index = Utilities.RandomizedIndex(-1, 0, _itemPrefabs);
            if (_itemsPool is not null && _itemsPool.ContainsKey(index))
            {
                obj = _itemsPool[index].Get<DraggableItem>(_itemContent.transform, false);
                _spawnedItems.Add(obj);
                _spawnedItemsDict[index].Add(obj);
            }

            return obj.gameObject;
        }

        private GameObject FetchMemory()
        {
            Memory obj = null;
            // Uses the same rule as FetchItem: a missing pool key leaves obj null and the return
            // throws.
            int index = Utilities.RandomizedIndex(-1, 0, _memoryPrefabs);
            if (_memoriesPool is not null && _memoriesPool.ContainsKey(index))
            {
                obj = _memoriesPool[index].Get<Memory>(_memoryChestSlot.transform, false);
                _memories.Add(obj);
                _spawnedMemoriesDict[index].Add(obj);
            }

            return obj.gameObject;
        }

        private void StartGame()
        {
            //Spawn items
            for (int i = 0; i < _maxItems; i++)
            {
                var obj = FetchItem();
                var draggable = obj.HasComponent<DraggableItem>() ? obj.GetComponent<DraggableItem>() : null;
                draggable.Init(_sprites[i], (ushort)i);
            }

            for (int i = 0; i < _memoriesLimit; i++)
            {
                var obj = FetchMemory();
                var memory = obj.HasComponent<Memory>() ? obj.GetComponent<Memory>() : null;
                // Each new memory starts with no sprite and a fully transparent image.
                memory.Reset();
            }
        }

        private void GameOver()
        {

        }

        void Reset()
        {
            _spawnedItems?.Clear();
            _spawnedItemsDict?.Clear();
            _memories?.Clear();
            _spawnedMemoriesDict?.Clear();
            // Unlike the null-conditional calls above, this needs _memoryChestSlot assigned in the
            // Inspector, even on the first Awake.
            _memoryChestSlot.Reset();
        }

        #endregion

        #region Public Functions
        internal GameplayUIManager GetGameplayUIManager()
        {
            return _gameplayUIManager;
        }

        /// <summary>
        /// Read by MemoryChestSlot to wrap its drop index.
        /// </summary>
        internal ushort GetMemoryCollectLimit()
        {
            return _memoriesLimit;
        }
        #endregion
    }
}
