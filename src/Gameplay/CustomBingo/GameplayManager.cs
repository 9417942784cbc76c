/*
 * Builds a custom bingo board when that scene loads and checks it for completed lines. Awake first
 * clears the spawn lists, then creates one pool per tile prefab and one per item prefab.
 * OnSceneLoaded calls StartGame, which draws random prefabs from those pools, places each tile
 * into a square grid in row-major order and gives each item a sprite by spawn order. CanStrikeOff
 * reads that grid through each tile's active state and, on a full row, column or diagonal, counts
 * a strike and asks the UI manager for a popup. The pools must exist before StartGame runs,
 * because both fetch methods read them.
 */
using DG.Tweening;
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using Hopscotch.Common.Pool;
using Hopscotch.Common.Utilities;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Gameplay Manager
/// This should be the main manager of the gameplay if there is any
/// </summary>
namespace Hopscotch.Gameplay.CustomBingo
{
    internal class GameplayManager : MonoBehaviour
    {
        [SerializeField] private GameplayUIManager _gameplayUIManager;
        [SerializeField] private RectTransform _tileContent;
        [SerializeField] private List<Tile> _tilePrefabs;

        [SerializeField] private RectTransform _itemContent;
        [SerializeField] private List<DraggableItem> _itemPrefabs;
        [SerializeField] private List<Sprite> _sprites;

        /// <summary>
        /// Filled by GetMatrixIndices. CanStrikeOff reads indices 0 through 4 in both dimensions,
        /// so every cell it reads must hold a tile.
        /// </summary>
        private Tile[,] _tileMatrix = new Tile[GlobalConstants.MAX_BINGO_LENGTH, GlobalConstants.MAX_BINGO_LENGTH];

        /// <summary>
        /// Tile i goes to row i / MAX_BINGO_LENGTH and column i % MAX_BINGO_LENGTH, so this count
        /// must not exceed the grid's cell count.
        /// </summary>
        [SerializeField] private ushort _maxTiles = 25;
        /// <summary>
        /// Item i takes _sprites[i], so _sprites needs at least this many entries.
        /// </summary>
        [SerializeField] private ushort _maxItems = 7;

        [SerializeField] private List<Tile> _spawnedTiles;
        [SerializeField] private List<DraggableItem> _spawnedItems;

        /// <summary>
        /// Groups spawned tiles by the prefab index they were drawn from, using the same keys as
        /// _tilesPool.
        /// </summary>
        private Dictionary<int, List<Tile>> _spawnedTilesDict;
        private Dictionary<int, List<DraggableItem>> _spawnedItemsDict;

        /// <summary>
        /// Keyed by each prefab's position in _tilePrefabs.
        /// </summary>
        private Dictionary<int, UnityPool> _tilesPool;
        private Dictionary<int, UnityPool> _itemsPool;

        [SerializeField] private Image _dragImage;

        /// <summary>
        /// Incremented once per SetBingoValue call.
        /// </summary>
        private ushort _bingoValue;

        #region Private Functions

        #region MonoBehavior Inheritance

        private void Awake()
        {
            // Reset runs while the collections are still null, so its null-conditional calls do
            // nothing on the first Awake. InitializePools then creates them.
            Reset();
            InitializePools();
        }

        private void OnEnable()
        {
            // Paired with the removal in OnDisable, so a disabled manager no longer starts games
            // on scene loads.
            SceneLoadManager.onSceneLoadedEvent += OnSceneLoaded;
        }

        private void Start()
        {
        }

        private void OnDisable()
        {
            SceneLoadManager.onSceneLoadedEvent -= OnSceneLoaded;
        }
        #endregion

        void InitializePools()
        {
            //Initialize Tiles
            _spawnedTilesDict = new Dictionary<int, List<Tile>>();
            _spawnedTiles = new List<Tile>();

            _tilesPool = new Dictionary<int, UnityPool>();
            for (int i = 0; i < _tilePrefabs.Count; i++)
            {
                var list = new List<Tile> { };
                _spawnedTilesDict.Add(i, list);

                // The size argument is the prefab count, not _maxTiles. With three tile prefabs,
                // for example, every tile pool receives 3.
                var pool = new UnityPool(_tilePrefabs[i].gameObject, _tilePrefabs.Count, _tileContent.transform);
                _tilesPool.Add(i, pool);
            }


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
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (!scene.name.Equals(GlobalConstants.CUSTOM_BINGO)) { return; }
            StartGame();
        }


        private GameObject FetchTile()
        {
            Tile obj = null;
            // If the returned index is not a key of _tilesPool, obj stays null and reading
            // obj.gameObject below throws a NullReferenceException.
            int index = Utilities.RandomizedIndex(-1, 0, _tilePrefabs);
            if (_tilesPool is not null && _tilesPool.ContainsKey(index))
            {
                obj = _tilesPool[index].Get<Tile>(_tileContent.transform, false);
                // Adding to both lists keeps the flat spawn order that GetMatrixIndices indexes in
                // step with the per-prefab grouping.
                _spawnedTiles.Add(obj);
                _spawnedTilesDict[index].Add(obj);
            }

            return obj.gameObject;
        }

        private GameObject FetchItem()
        {
            DraggableItem obj = null;
            // Uses the same rule as FetchTile: the index must be a key of _itemsPool, or the
            // return throws.
            int index = Utilities.RandomizedIndex(-1, 0, _itemPrefabs);
            if (_itemsPool is not null && _itemsPool.ContainsKey(index))
            {
                obj = _itemsPool[index].Get<DraggableItem>(_itemContent.transform, false);
                _spawnedItems.Add(obj);
                _spawnedItemsDict[index].Add(obj);
            }

            return obj.gameObject;
        }

        private void StartGame()
        {
            //Spawn tiles
            for (int i = 0; i < _maxTiles; i++)
            {
                // FetchTile appends to _spawnedTiles before GetMatrixIndices reads
                // _spawnedTiles[i], so the fetch must come first in each pass.
                var obj = FetchTile();
                var tile = obj.HasComponent<Tile>() ? obj.GetComponent<Tile>() : null;
                tile.Init((ushort)i, GetMatrixIndices(i));
            }

            //Spawn items
            for (int i = 0; i < _maxItems; i++)
            {
                var obj = FetchItem();
                var draggable = obj.HasComponent<DraggableItem>() ? obj.GetComponent<DraggableItem>() : null;
                // Sprites follow spawn order, not prefab choice, so item i always shows
                // _sprites[i].
                draggable.Init(_sprites[i], (ushort)i);
            }
        }

        /// <summary>
        /// Maps a flat spawn index to a grid cell, stores the matching tile there and returns the
        /// cell as "row,col". With a row length of 5, i = 7 gives row 1, column 2 and the text
        /// "1,2".
        /// </summary>
        private string GetMatrixIndices(int i)
        {
            int row = i / GlobalConstants.MAX_BINGO_LENGTH;
            int col = i % GlobalConstants.MAX_BINGO_LENGTH;

            _tileMatrix[row, col] = _spawnedTiles[i];
            Debug.Log($"TileMatrix ({row},{col}) = {i}");
            return $"{row},{col}";
        }

        /// <summary>
        /// Called by CanStrikeOff on every true result. Each call adds a strike and shows the popup
        /// again.
        /// </summary>
        internal void SetBingoValue()
        {
            _bingoValue++;
            Debug.Log("WINNER");
            _gameplayUIManager.ShowPopup("Strike one! BINGO!");
        }

        /// <summary>
        /// Moves the drag image to the tile area over one second, then back. The start point is
        /// read before DOKill, so a click during a running tween returns the image to its mid-tween
        /// position.
        /// </summary>
        internal void TestDrag()
        {
            Vector2 originalPosition = _dragImage.transform.position;
            _dragImage.transform.DOKill();
            _dragImage.transform.DOMove(_tileContent.position, 1f).OnComplete(() =>
            {
                _dragImage.transform.DOMove(originalPosition, 1f);
            });
        }

        /// <summary>
        /// On each pass, checks row i, then column i, and then both diagonals when neither of those
        /// is complete. A true result calls SetBingoValue, so checking the same completed board
        /// twice shows the popup twice.
        /// </summary>
        internal bool CanStrikeOff()
        {
            var result = false;
            for (int i = 0; i < GlobalConstants.MAX_BINGO_LENGTH; i++)
            {
                // Row i is complete when cells (i,0) through (i,4) are all active.
                if (_tileMatrix[i, 0].GetActiveState() && _tileMatrix[i, 1].GetActiveState() && _tileMatrix[i, 2].GetActiveState() && _tileMatrix[i, 3].GetActiveState() && _tileMatrix[i, 4].GetActiveState())
                {
                    result = true;
                    Debug.Log(result);
                    break;
                }
                else if (_tileMatrix[0, i].GetActiveState() && _tileMatrix[1, i].GetActiveState() && _tileMatrix[2, i].GetActiveState() && _tileMatrix[3, i].GetActiveState() && _tileMatrix[4, i].GetActiveState())
                {
                    result = true;
                    Debug.Log(result);
                    break;
                }
                else if (!result)
                {
                    // Both diagonals pass through (2,2), so an inactive centre cell skips both
                    // diagonal checks.
                    if (_tileMatrix[2, 2].GetActiveState())
                    {
                        if (_tileMatrix[0, 0].GetActiveState() && _tileMatrix[1, 1].GetActiveState() && _tileMatrix[3, 3].GetActiveState() && _tileMatrix[4, 4].GetActiveState())
                        {
                            result = true;
                            Debug.Log(result);
                            break;
                        }
                        else if (_tileMatrix[0, 4].GetActiveState() && _tileMatrix[1, 3].GetActiveState() && _tileMatrix[3, 1].GetActiveState() && _tileMatrix[4, 0].GetActiveState())
                        {
                            result = true;
                            Debug.Log(result);
                            break;
                        }
                    }
                }
            }

            if (result)
            {
                SetBingoValue();
            }

            return result;
        }

        private void GameOver()
        {

        }

        void Reset()
        {
            // Null-conditional because Awake calls this before InitializePools has created the
            // collections.
            _spawnedItems?.Clear();
            _spawnedTiles?.Clear();
            _spawnedItemsDict?.Clear();
            _spawnedTilesDict?.Clear();
        }

        #endregion

        #region Public Functions
        internal GameplayUIManager GetGameplayUIManager()
        {
            return _gameplayUIManager;
        }
        #endregion
    }
}
