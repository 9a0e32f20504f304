    /*
     * Keeps up to StickerMax stickers on the ground map in fixed slots, stored as parallel arrays
     * of position, item id, state and GameObject indexed by slot. Set only records data and marks
     * a slot Initialising. Each Update then creates the slot's GameObject once Map reports a tile
     * at its rounded coordinates, which makes the slot Located. Remove and RemoveAll return slots
     * to Empty and destroy their objects, and onNumberChange reports the non-empty count after
     * changes. Stored x and y map to world x and z, and height comes from Map.
     */
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Events;
    using com.valmeto.lib.core;

namespace ZenmeVo {
    public class StickerSetter : Singleton<StickerSetter>
    {
        /// <summary>
        /// Slot lifecycle: Empty, then Initialising after Set records data, then Located once
        /// CreateSticker has built its GameObject.
        /// </summary>
        private enum State
        {
            Empty,
            Initialising,
            Located,
        }

        public const int StickerMax = 20;
        private const float OffsetY = 0.04f;
        /// <summary>
        /// Stays false if the prefab fails to load, which leaves Update and all enumerators inert
        /// while Set still records data.
        /// </summary>
        private bool isInitialized = false;
        private GameObject prefab;
        private PlayerController player;
        public UnityAction<GameObject> OnCreate { set { this.onCreate = value; } }
        private UnityAction<GameObject> onCreate;
        public UnityAction<int> OnNumberChange { set { this.onNumberChange = value; } }
        private UnityAction<int> onNumberChange;

        /// <summary>
        /// Parallel per-slot arrays indexed 0 to StickerMax - 1; ys holds the world z coordinate.
        /// </summary>
        private float[] xs = new float[StickerMax];
        private float[] ys = new float[StickerMax];
        private int[] itemIds = new int[StickerMax];
        private State[] state = new State[StickerMax];
        private GameObject[] gos = new GameObject[StickerMax];

        private void InvokeOnCreate(GameObject go)
        {
            if (this.onCreate == null)
            {
                return;
            }

            this.onCreate(go);
        }

        private void InvokeOnNumberChange()
        {
            if (this.onNumberChange == null)
            {
                return;
            }

            // The reported count includes Initialising slots as well as Located ones.
            this.onNumberChange(this.Count());
        }

        private void Start()
        {
            this.Init();
        }

        private void Init()
        {
            this.prefab = ResourceManager.GetPrefab("prefabs/Sticker");
            if (this.prefab == null)
            {
                return;
            }

            this.isInitialized = true;
        }

        /// <summary>
        /// Yields only Located slots, so stickers that are set but not yet created are skipped.
        /// </summary>
        public IEnumerable<GameObject> EnumPlacedStickers()
        {
            if (!this.isInitialized)
            {
                yield break;
            }

            for (int i = 0; i < StickerMax; i++)
            {
                if (state[i] != State.Located)
                {
                    continue;
                }
                yield return this.gos[i];
            }
        }

        public IEnumerable<int> EnumPlacedStickerIndices()
        {
            if (!this.isInitialized)
            {
                yield break;
            }

            for (int i = 0; i < StickerMax; i++)
            {
                if (state[i] != State.Located)
                {
                    continue;
                }
                yield return i;
            }
        }

        public IEnumerable<int> EnumPlacedStickerIds()
        {
            if (!this.isInitialized)
            {
                yield break;
            }

            for (int i = 0; i < StickerMax; i++)
            {
                if (state[i] != State.Located)
                {
                    continue;
                }
                yield return this.itemIds[i];
            }
        }

        private void Update()
        {
            if (!this.isInitialized)
            {
                return;
            }

            // Every slot is polled each frame, so an Initialising slot is created on the first
            // frame the map has its tile.
            for (int i = 0; i < StickerMax; i++)
            {
                UpdateSticker(i);
            }
        }

        private void UpdateSticker(int i)
        {
            switch (this.state[i])
            {
                case State.Empty:
                    break;
                case State.Initialising:
                    // A slot can wait here for many frames, until Map has a tile at its rounded
                    // position.
                    if (Singleton<Map>.Instance.Exists(Mathf.RoundToInt(this.xs[i]), Mathf.RoundToInt(this.ys[i])))
                    {
                        CreateSticker(i);
                    }
                    break;
                case State.Located:
                    break;
            }
        }

        /// <summary>
        /// Instantiates the prefab, swaps in the item's sprite, adds a BoxCollider, stores the
        /// object in the slot and positions it. It does not check the slot's current state.
        /// </summary>
        public void CreateSticker(int i)
        {
            var go = GameObject.Instantiate(this.prefab);
            	
			var spRender = go.GetComponent<SpriteRenderer>();
			spRender.sprite = ResourceManager.GetStickerImage (this.itemIds [i]);

            this.state[i] = State.Located;
			
			// 0.0390625 × 40 gives a uniform scale of 1.5625.
			go.transform.localScale = new Vector2(0.0390625f * 40.0f, 0.0390625f * 40.0f);
			
            var collider = go.AddComponent<BoxCollider>();
			
			this.gos[i] = go;
			
			UpdatePosition (i);
	 
            this.InvokeOnCreate(go);
        }

        /// <summary>
        /// Fills the first Empty slot; returns false when all StickerMax slots are taken or
        /// validation fails.
        /// </summary>
        public bool Set(int itemId, float x, float y)
        {
            int i = this.FindEmpty();
            if (i < 0)
            {
                return false;
            }

            return Set(i, itemId, x, y);
        }

        /// <summary>
        /// Writes slot i whatever its state; callers such as Set(itemId, x, y) and DoSetCommand
        /// pass an index from FindEmpty.
        /// </summary>
        public bool Set(int i, int itemId, float x, float y)
        {
            if (itemId == 100000)
            {
                if (!FileUtil.OriginalStickerExists())
                {
                    return false;
                }
            }
            else if(!OdsData.DoesItemExist(itemId, ItemData.TypeSticker))
            {
                return false;
            }

            // Only data is recorded here. Position and item id can be read at once, but the
            // GameObject appears on a later Update, so EnumPlacedStickers does not yet yield it.
            this.state[i] = State.Initialising;
            this.itemIds[i] = itemId;
            this.xs[i] = x;
            this.ys[i] = y;

            this.InvokeOnNumberChange();

            return true;
        }

        public bool SetPosition(GameObject go, Vector3 v)
        {
            return this.SetPosition(go, v.x, v.z);
        }

        public bool SetPosition(GameObject go, float x, float y)
        {
            int i = this.Find(go);
            if (i < 0)
            {
                return false;
            }
            
            // Positions are stored unrounded, so a moved sticker may sit between tiles while
            // FindByPosition still compares rounded cells.
            this.xs[i] = x;
            this.ys[i] = y;
            this.UpdatePosition(i);

            return true;
        }

        private void UpdatePosition(int i)
        {
            // Height is sampled at the rounded tile; for example, x 3.6 and y 7.2 sample tile (4,
            // 7), and the result is that tile's height plus 0.04.
            this.gos[i].transform.position = new Vector3(this.xs[i], Singleton<Map>.Instance.GetHeight(Mathf.RoundToInt(this.xs[i]), Mathf.RoundToInt(this.ys[i])) + StickerSetter.OffsetY, this.ys[i]);
        }

        /// <summary>
        /// Same formula as UpdatePosition without needing a slot, so the drag preview can use it.
        /// </summary>
        public static Vector3 CalcStickerPosition(float x, float y)
        {
            return new Vector3(x, Singleton<Map>.Instance.GetHeight(Mathf.RoundToInt(x), Mathf.RoundToInt(y)) + OffsetY, y);
        }

        /// <summary>
        /// On an already Empty slot, only the state is rewritten. doInvokeHandler lets RemoveAll
        /// clear every slot and report the count once.
        /// </summary>
        public void Remove(int i, bool doInvokeHandler = true)
        {
            this.state[i] = State.Empty;
            if (this.gos[i] != null)
            {
                GameObject.Destroy(this.gos[i]);
                this.gos[i] = null;
            }

            if (doInvokeHandler)
            {
                this.InvokeOnNumberChange();
            }
        }

        public void Remove(GameObject go)
        {
            // Repeats until Find no longer matches; each Remove nulls the slot's object, so the
            // loop ends.
            while (true)
            {
                var i = this.Find(go);
                if(i < 0)
                {
                    break;
                }

                this.Remove(i);
            }
        }

        public void RemoveAll()
        {
            for (int i = 0; i < StickerMax; i++)
            {
                this.Remove(i, false);
            }

            this.InvokeOnNumberChange();
        }

        /// <summary>
        /// Counts non-Empty slots by restarting FindNotEmpty just past each hit. For example,
        /// non-empty slots 0, 3 and 7 give three hits and then a fourth probe that returns -1.
        /// </summary>
        public int Count()
        {
            int count = 0;
            int i = 0;
            while (true)
            {
                i = this.FindNotEmpty(i);
                if (i < 0)
                {
                    break;
                }
                count++;
                i++;
            }
            return count;
        }

        public int Count(int id)
        {
            int count = 0;
            int i = 0;
            while (true)
            {
                i = this.FindNotEmpty(i);
                if (i < 0)
                {
                    break;
                }
                if (this.itemIds[i] == id)
                {
                    count++;
                }
                i++;
            }
            return count;
        }

        /// <summary>
        /// Linear scan from slot 0 over all slots; returns -1 for null or for an object held in no
        /// slot.
        /// </summary>
        public int Find(GameObject go, int start = 0)
        {
            if (go == null)
            {
                return -1;
            }

            for (int i = 0; i < StickerMax; i++)
            {
                if (this.gos[i] == go)
                {
                    return i;
                }
            }
            return -1;
        }

        private int FindByState(State s, int start = 0)
        {
            for (int i = start; i < StickerMax; i++)
            {
                if (this.state[i] == s)
                {
                    return i;
                }
            }
            return -1;
        }

        private int FindByNotState(State s, int start = 0)
        {
            for (int i = start; i < StickerMax; i++)
            {
                if (this.state[i] != s)
                {
                    return i;
                }
            }
            return -1;
        }

        public int FindEmpty(int start = 0)
        {
            return this.FindByState(State.Empty, start);
        }

        private int FindNotEmpty(int start = 0)
        {
            return this.FindByNotState(State.Empty, start);
        }

        private int FindLocated(int start = 0)
        {
            return this.FindByState(State.Located, start);
        }

        public bool Exists(float x, float y)
        {
            return 0 <= this.FindByPosition(x, y);
        }

        /// <summary>
        /// Matches when both coordinates round to the same integers; for example, a stored x of 2.4
        /// and a query of 1.6 both round to 2. Initialising slots count, so a cell that is set but
        /// not yet created is already occupied.
        /// </summary>
        public int FindByPosition(float x, float y, int start = 0)
        {
            int i = start;
            while (true)
            {
                i = this.FindNotEmpty(i);
                if (i < 0)
                {
                    break;
                }
                if (Mathf.Round(this.xs[i]) == Mathf.Round(x)
                    && Mathf.Round(this.ys[i]) == Mathf.Round(y))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Optionally clears first, then places entries in order. Entries beyond the free slots, or
        /// with ids that fail validation, are dropped without notice; stickerX and stickerY are
        /// read at each stickerId index.
        /// </summary>
        public void Set(QrStageData sd, bool doRemoveAll = true)
        {
            if (doRemoveAll)
            {
                this.RemoveAll();
            }

            for (int i = 0; i < sd.stickerId.Length; i++)
            {
                this.Set(sd.stickerId[i], sd.stickerX[i], sd.stickerY[i]);
            }
        }

        public void Export(QrStageData sd)
        {
            var ids = new List<int>();
            var xs = new List<int>();
            var ys = new List<int>();
            // Only Located slots are written, with positions rounded to integers; Initialising
            // slots are left out of the export.
            for (int i = 0; i < this.itemIds.Length; i++)
            {
                if (this.state[i] != State.Located)
                {
                    continue;
                }
                ids.Add(this.itemIds[i]);
                xs.Add(Mathf.RoundToInt(this.xs[i]));
                ys.Add(Mathf.RoundToInt(this.ys[i]));
            }

            // Replaces all three arrays on sd, with entries at the same index belonging to the
            // same sticker.
            sd.stickerId = ids.ToArray();
            sd.stickerX = xs.ToArray();
            sd.stickerY = ys.ToArray();
        }

        /// <summary>
        /// No range check here; i must be in 0 to StickerMax - 1.
        /// </summary>
        public float GetX(int i)
        {
            return this.xs[i];
        }

        public float GetY(int i)
        {
            return this.ys[i];
        }

        public int GetItemId(int i)
        {
            return this.itemIds[i];
        }

        /// <summary>
        /// True when any Located sticker uses id 100000, the id that Set validates with
        /// FileUtil.OriginalStickerExists.
        /// </summary>
        public bool IsSetOriginalSticker()
        {
            foreach (var id in EnumPlacedStickerIds())
            {
                if (id == 100000)
                {
                    return true;
                }
            }

            return false;
        }
    }

}
