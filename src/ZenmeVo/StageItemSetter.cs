/*
 * Keeps a fixed pool of ItemMax item slots on the stage, each holding a map position, an item id,
 * a lifecycle state, a spawned object and an effect. Set and SetRandom only record a slot as
 * Initialising; Update then creates the object once the Map reports its tile exists, and removes
 * it again when the tile stops existing. Aquire applies an item's effect (coin, invincibility,
 * enemy slowdown, heal) or counts it in aquiredItemIds, which SaveAquiredItems later writes to
 * save data. UpdateRandomForwardSet drops random items ahead of a moving position at random z
 * spacing. Until Start runs Init, Update and the enumerators do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.valmeto.lib.core;
using MiniJSON;
using UnityEngine.Events;

namespace ZenmeVo
{
	public class StageItemSetter : Singleton<StageItemSetter> {
		/// <summary>
		/// Length of every per-slot array, and also the upper bound of the random z offset in
		/// SetRandomForward.
		/// </summary>
		public const int ItemMax = 20;
		private const float OffsetY = 0f;

		/// <summary>
		/// Slot lifecycle: Empty, then Initialising after Set records data, then Located once
		/// CreateItem spawns the object, and back to Empty on Remove.
		/// </summary>
		enum State {
			Empty,
			Initialising,
			Located,
		}

		/// <summary>
		/// Map coordinates per slot; ys is used as world z, and both are rounded to ints for Map
		/// lookups.
		/// </summary>
		private float[] xs;
		private float[] ys;
		private int[] itemIds;
		/// <summary>
		/// Item id to pickup count, filled only by the default branch of ApplyAquiredItem; entries
		/// leave when SaveAquiredItems writes them or Clear runs.
		/// </summary>
		private Dictionary<int, int> aquiredItemIds;
		private State[] state;
		private GameObject[] gos;
		private ParticleSystem[] effects;

		private bool isInitialized;

		/// <summary>
		/// Six cube ids per GameStatus.character value, offered when flag bit 5 is on; characters 3
		/// and 4 share one list, and unlisted characters get none.
		/// </summary>
		private Dictionary<int, int[]> CharToCubeItemIds = new Dictionary<int, int[]>(){
			{0, new int[]{0, 1, 2, 3, 4, 5}},
			{1, new int[]{6, 7, 8, 9, 10, 11}},
			{2, new int[]{12, 13, 14, 15, 16, 17}},
			{3, new int[]{18, 19, 20, 21, 22, 23}},
			{4, new int[]{18, 19, 20, 21, 22, 23}},
			{5, new int[]{24, 25, 26, 27, 28, 29}},
			{6, new int[]{30, 31, 32, 33, 34, 35}},
			{7, new int[]{36, 37, 38, 39, 40, 41}},
		};
		/// <summary>
		/// Six ordinary sticker ids per character, offered in Challenge mode; characters 3 and 4
		/// share a list here too.
		/// </summary>
		private Dictionary<int, int[]> CharToNormalStickerItemIds = new Dictionary<int, int[]>(){
			{0, new int[]{101000, 101001, 101002, 101003, 101004, 101005}},
			{1, new int[]{111000, 111001, 111002, 111003, 111004, 111005}},
			{2, new int[]{121000, 121001, 121002, 121003, 121004, 121005}},
			{3, new int[]{131000, 131001, 131002, 131003, 131004, 131005}},
			{4, new int[]{131000, 131001, 131002, 131003, 131004, 131005}},
			{5, new int[]{151000, 151001, 151002, 151003, 151004, 151005}},
			{6, new int[]{161000, 161001, 161002, 161003, 161004, 161005}},
			{7, new int[]{171000, 171001, 171002, 171003, 171004, 171005}},
		};
		/// <summary>
		/// Stickers added in Challenge mode whatever the character is.
		/// </summary>
		private int[] CommmonNormalStickerItemIds = new int[]{101010, 101011, 111010, 121010, 131010, 151010, 161010, 171010};

		/// <summary>
		/// Relative weights for Util.WeightedChoice; in Challenge mode for character 0 with bits 0
		/// to 5 all passing, the weights sum to 1400 + 600 + 50 + 200 + 200 + 50 = 2500, of which
		/// the gold apple holds 200.
		/// </summary>
		private const int RereStickerWeight = 100;
		private const int NormalStickerWeight = 100;
		private const int CubeWeight = 100;
		private const int CoinWeight = 50;
		private const int GoldAppleWeight = 200;
		private const int HeartWeight = 50;
		private const int ClockWeight = 200;

		/// <summary>
		/// Single listener; setting OnCreate replaces any earlier one, and InvokeOnCreate skips the
		/// call when none is set.
		/// </summary>
		private UnityAction<GameObject> onCreate;
		public UnityAction<GameObject> OnCreate{
			set{ onCreate = value; }
		}
		private void InvokeOnCreate(GameObject go){
			if(onCreate == null){
				return;
			}
			onCreate(go);
		}

		/// <summary>
		/// Measures slow mode; when its Update reports completion, GameStatus.enemySpeed is reset
		/// to 0.
		/// </summary>
		Timer enemySlowTimer;
		/// <summary>
		/// Slots start as Empty because Empty is the enum's first value, so new State arrays hold
		/// it.
		/// </summary>
		public StageItemSetter(){
			xs = new float[ItemMax];
			ys = new float[ItemMax];
			itemIds = new int[ItemMax];
			aquiredItemIds = new Dictionary<int, int>();
			state = new State[ItemMax];
			gos = new GameObject[ItemMax];
			effects = new ParticleSystem[ItemMax];
			enemySlowTimer = new Timer();
		}
		void Start(){
			Init();
		}
		void Init(){
			isInitialized = true;
		}

		/// <summary>
		/// Destroys every slot object and drops unsaved pickup counts, so call SaveAquiredItems
		/// first to keep them.
		/// </summary>
		public void Clear(){
			RemoveAll();
			aquiredItemIds.Clear();
		}

		/// <summary>
		/// Yields only Located slots; Initialising slots still waiting for their tile are skipped.
		/// The iterator is lazy, so the state is read while enumerating.
		/// </summary>
		public IEnumerable<GameObject> EnumPlacedItems(){
			if(!isInitialized){
				yield break;
			}
			for (int i = 0; i < StageItemSetter.ItemMax; i++)
			{
				if(state[i] == State.Located){
					yield return gos[i];
				}
			}
		}
		public IEnumerable<int> EnumPlacedItemIndices(){
			if(!isInitialized){
				yield break;
			}
			for (int i = 0; i < StageItemSetter.ItemMax; i++)
			{
				if(state[i] == State.Located){
					yield return i;
				}
			}
		}
		public IEnumerable<int> EnumPlacedItemIds(){
			if(!isInitialized){
				yield break;
			}
			for (int i = 0; i < StageItemSetter.ItemMax; i++)
			{
				if(state[i] == State.Located){
					yield return itemIds[i];
				}
			}
		}
		
		void Update(){
			if(!isInitialized){
				return;
			}
			for (int i = 0; i < StageItemSetter.ItemMax; i++)
			{
				UpdateItem(i);
			}
			if(enemySlowTimer.Update()){
				GameStatus.enemySpeed = 0f;
			}
		}
		/// <summary>
		/// Mathf.RoundToInt returns the even integer on a .5 tie, so x = 2.5 checks tile 2 and x =
		/// 3.5 checks tile 4.
		/// </summary>
		void UpdateItem(int i){
			switch(state[i]){
				case State.Empty:
					break;
				case State.Initialising:
					if(Singleton<Map>.Instance.Exists(Mathf.RoundToInt(xs[i]), Mathf.RoundToInt(ys[i]))){
						CreateItem(i);
					}
					break;
				case State.Located:
					if(!Singleton<Map>.Instance.Exists(Mathf.RoundToInt(xs[i]), Mathf.RoundToInt(ys[i]))){
						Remove(i);
					}
					break;
			}
		}

		/// <summary>
		/// Spawns the slot's model, gives it a PerFrameRotation with angle (0, 3, 0), places it on
		/// the tile height, then starts a glow effect. onCreate runs last, so listeners get an
		/// object that is already positioned.
		/// </summary>
		public void CreateItem(int i){
			int itemId = itemIds[i];
			var prefabId = GetPrefabId(itemId);
			var prefab = ResourceManager.GetPrefab(prefabId);
			var go = GameObject.Instantiate(prefab);
			state[i] = State.Located;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			var comp = go.AddComponent<PerFrameRotation>();
			comp.angle = new Vector3(0f, 3f, 0f);
			gos[i] = go;
			UpdatePosition(i);

			var res = "prefabs/effect/Item";
			// Gold apple and clock ids take the rare effect without an OdsData lookup.
			if(itemId == 1001 || itemId == 1002){
				res = "prefabs/effect/ItemRare";
			}
			else{
				var item = OdsData.GetItem(itemId);
				if(item.IsRare()){
					res = "prefabs/effect/ItemRare";
				}
			}
			effects[i] = EffectManager.Play(res, go.transform.position, null);

			InvokeOnCreate(go);
		}

		public bool SetRandom(float x, float y){
			return SetRandom(LotteryFlag.Default, x, y);
		}
		/// <summary>
		/// Gathers candidate ids and weights for each flag bit that passes, then picks one with
		/// Util.WeightedChoice. Returns false when no bit adds a candidate, otherwise the result of
		/// Set, which fails when every slot is in use or the id's type is rejected.
		/// </summary>
		public bool SetRandom(int lotteryFlag, float x, float y){
			var itemIds = new List<int>();
			var weights = new List<int>();
			if(Util.IsFlagOn(lotteryFlag, 3)){
				GameMode mode = GameStatus.GuessGameMode();
				switch(mode){
				case GameMode.Story:
					// sticker
					var stageData = OdsData.GetStage(GameStatus.StageId);
					// Story mode offers only the stage's stickers that SaveUtil does not report as
					// owned, so once all are owned no sticker is offered.
					foreach(int stageStickerId in stageData.ItemIds){
						if(SaveUtil.HasItem(stageStickerId, 1)){
							continue;
						}
						itemIds.Add(stageStickerId);
						weights.Add(RereStickerWeight);
					}
					break;
				case GameMode.Challenge:
					var stickerIds = GetStickerIds();
					for (int i = 0; i < stickerIds.Length; i++){
						int stickerId = stickerIds[i];
						itemIds.Add(stickerId);
						weights.Add(StageItemSetter.NormalStickerWeight);
					}
					for (int i = 0; i < CommmonNormalStickerItemIds.Length; i++)
					{
						int stickerId = CommmonNormalStickerItemIds[i];
						itemIds.Add(stickerId);
						weights.Add(StageItemSetter.NormalStickerWeight);
					}
					break;
				}
			}
			if(Util.IsFlagOn(lotteryFlag, 5)){
				var cubeIds = GetCubeIds();
				for (int i = 0; i < cubeIds.Length; i++){
					int cubeId = cubeIds[i];
					itemIds.Add(cubeId);
					weights.Add(CubeWeight);
				}
			}
			if(Util.IsFlagOn(lotteryFlag, 4)){
				// coin
				itemIds.Add(1000);
				weights.Add(CoinWeight);
			}
			if(Util.IsFlagOn(lotteryFlag, 0)){
				// gold apple
				itemIds.Add(1001);
				weights.Add(GoldAppleWeight);
			}
			if(Util.IsFlagOn(lotteryFlag, 1)){
				// clock
				itemIds.Add(1002);
				weights.Add(ClockWeight);
			}
			if(Util.IsFlagOn(lotteryFlag, 2)){
				// heart
				itemIds.Add(1003);
				weights.Add(HeartWeight);
			}

			// No candidates, for example flags without bits 0 to 5 in Story mode with all stickers
			// owned, so nothing is placed.
			if(Util.IsNullOrEmpty(weights)){
				return false;
			}
			int itemId = Util.WeightedChoice(weights.ToArray(), itemIds.ToArray());
			return Set(itemId, x, y);
		}
		/// <summary>
		/// Returns an empty array for a character id missing from the table, so the cube bit then
		/// adds no candidates.
		/// </summary>
		private int[] GetCubeIds(){
			var charId = GameStatus.character;
			if(CharToCubeItemIds.ContainsKey(charId)){
				return CharToCubeItemIds[charId];
			}
			return new int[]{};
		}
		private int[] GetStickerIds(){
			var charId = GameStatus.character;
			if(CharToNormalStickerItemIds.ContainsKey(charId)){
				return CharToNormalStickerItemIds[charId];
			}
			return new int[]{};
		}

		/// <summary>
		/// Uses the first Empty slot; Initialising slots count as taken, so false comes back once
		/// all ItemMax slots are pending or placed.
		/// </summary>
		public bool Set(int itemId, float x, float y){
			int i = FindEmpty();
			if(i < 0){
				return false;
			}
			return Set(i, itemId, x, y);
		}
		/// <summary>
		/// Only these four item types can be placed; Set rejects ids of any other type.
		/// </summary>
		public bool IsValidItemId(int itemId){
			int type = ItemData.GetItemType(itemId);
			switch (type){
				case ItemData.TypeStage:
				case ItemData.TypeCharacter:
				case ItemData.TypeSticker:
				case ItemData.TypeMisc:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Types not listed keep the gold apple model, and misc ids other than 1000 to 1003 get the
		/// coin model.
		/// </summary>
		private string GetPrefabId(int itemId){
			int type = ItemData.GetItemType(itemId);
			string prefabId = "3d/object/101/gold_apple";
			switch (type)
			{
				case ItemData.TypeStage:
					prefabId = "3d/object/101/cube";
					break;
				case ItemData.TypeCharacter:
					prefabId = "3d/object/101/gold_apple";
					break;
				case ItemData.TypeMisc:
					switch (itemId)
					{
						case 1000:
							prefabId = "3d/object/101/coin";
							break;
						case 1001:
							prefabId = "3d/object/101/gold_apple";
							break;
						case 1002:
							prefabId = "3d/object/101/stopwatch";
							break;
						case 1003:
							prefabId = "3d/object/101/heart";
							break;
						default:
							prefabId = "3d/object/101/coin";
							break;
					}
					break;
				case ItemData.TypeSticker:
					var itemData = OdsData.GetItem(itemId);
					if(itemData.IsRare()){
						prefabId = "3d/object/101/rare_sticker";
					}
					else{
						prefabId = "3d/object/101/sticker";
					}
					break;
			}
			return prefabId;
		}
		/// <summary>
		/// Records the slot's data only; the object appears on a later Update, once the Map reports
		/// the rounded tile as existing.
		/// </summary>
		public bool Set(int i, int itemId, float x, float y){
			if(!IsValidItemId(itemId)){
				return false;
			}
			state[i] = State.Initialising;
			itemIds[i] = itemId;
			xs[i] = x;
			ys[i] = y;
			return true;
		}

		/// <summary>
		/// Takes x and z from the vector, since world z is the map's y.
		/// </summary>
		public bool SetPosition(GameObject go, Vector3 v){
			return SetPosition(go, v.x, v.z);
		}
		/// <summary>
		/// Moves an already spawned object; returns false for objects the pool does not hold,
		/// including slots still Initialising.
		/// </summary>
		public bool SetPosition(GameObject go, float x, float y){
			int i = Find(go);
			if(i < 0){
				return false;
			}
			xs[i] = x;
			ys[i] = y;
			UpdatePosition(i);
			return true;
		}
		/// <summary>
		/// Height comes from the rounded tile while x and z keep their fractions, so (2.4, 7.6)
		/// stands at tile (2, 8)'s height.
		/// </summary>
		void UpdatePosition(int i){
			gos[i].transform.position = new Vector3(xs[i], Singleton<Map>.Instance.GetHeight(Mathf.RoundToInt(xs[i]), Mathf.RoundToInt(ys[i])), ys[i]);
		}

		/// <summary>
		/// Same placement rule as UpdatePosition, for callers with no slot.
		/// </summary>
		public static Vector3 CalcItemPosition(float x, float y){
			return new Vector3(x, Singleton<Map>.Instance.GetHeight(Mathf.RoundToInt(x), Mathf.RoundToInt(y)), y);
		}

		/// <summary>
		/// Works on slots without an object or effect, since both are checked for null before use.
		/// </summary>
		public void Remove(int i){
			state[i] = State.Empty;
			if(gos[i] != null){
				GameObject.Destroy(gos[i]);
				gos[i] = null;
			}
			if(effects[i] != null){
				EffectManager.Stop(effects[i]);
				effects[i] = null;
			}
		}
		/// <summary>
		/// Repeats Find until it returns -1, freeing every slot that holds go; a null go exits at
		/// once.
		/// </summary>
		public void Remove(GameObject go){
			while(true){
				int i = Find(go);
				if(i < 0){
					break;
				}
				Remove(i);
			}
		}

		/// <summary>
		/// Ignores out-of-range indices and negative ids; otherwise applies the item, then frees
		/// the slot.
		/// </summary>
		public void Aquire(int i){
			if(!Util.IsValidIndex(itemIds, i)){
				return;
			}
			int itemId = itemIds[i];
			if(itemId < 0){
				return;
			}
			int count = ApplyAquiredItem(itemId, i);
			Remove(i);
		}
		/// <summary>
		/// Matches by rounded x and z among non-empty slots, using the vector's z as map y.
		/// </summary>
		public void Aquire(Vector3 v){
			int i = FindByPosition(v.x, v.z);
			if(i < 0){
				return;
			}
			Aquire(i);
		}

		/// <summary>
		/// Ends slow mode first; StartSlowMode ends invincibility in turn, so only the latest of
		/// the two effects stays active.
		/// </summary>
		void StartInvincibleMode(){
			StopSlowMode();
			PlayerController player = Util.GetPlayerController();
			if(player != null){
				player.StartInvincible();
			}
		}
		void StopInvincibleMode(){
			PlayerController player = Util.GetPlayerController();
			if(player != null){
				player.StopInvincible();
			}
		}
		/// <summary>
		/// Sets enemySpeed to 0.4 and plays the slow BGM; the real-time timer's callback restores
		/// GameStatus.bgmId, and Update resets enemySpeed when the timer reports completion.
		/// </summary>
		void StartSlowMode(){
			StopInvincibleMode();
			GameStatus.enemySpeed = 0.4f;
			Singleton<SoundManager>.Instance.PlayBgm("sound/se_slow", true);
			enemySlowTimer.InitRealTime(GetSlowModeTime(), delegate { Singleton<SoundManager>.Instance.PlayBgm(GameStatus.bgmId, true); }, false);
		}
		void StopSlowMode(){
			enemySlowTimer.Finish(false);
		}
		/// <summary>
		/// 10 seconds, or 15 when the player's skill id is 2; 10 as well when there is no player.
		/// </summary>
		private float GetSlowModeTime(){
			const float SlowModeTime = 10f;
			float time = SlowModeTime;
			PlayerController player = Util.GetPlayerController();
			if(player == null){
				return time;
			}
			if(player.GetSkillId() == 2){
				time *= 1.5f;
			}
			return time;
		}

		/// <summary>
		/// Ids 1000 to 1003 act at once and return 0; a coin is written to save data immediately
		/// instead of being counted. Any other id is counted in aquiredItemIds and its new count is
		/// returned. With the default i of -1 the index check fails, so no effect is spawned at a
		/// position.
		/// </summary>
		public int ApplyAquiredItem(int itemId, int i = -1){
			switch(itemId){
				case 1000:
					Singleton<SoundManager>.Instance.PlaySe("sound/se_coin");
					SaveAquiredItem(itemId, 1, false);
					return 0;
				case 1001:
					Singleton<SoundManager>.Instance.PlaySe("sound/se_ready");
					StartInvincibleMode();
					return 0;
				case 1002:
					Singleton<SoundManager>.Instance.PlaySe("sound/se_ready");
					if(Util.IsValidIndex(gos, i)){
						EffectManager.Play("prefabs/effect/GimmickSlow", gos[i].transform.position + new Vector3(0f, 0.5f, 0f), null);
					}
					StartSlowMode();
					return 0;
				case 1003:
					Singleton<SoundManager>.Instance.PlaySe("sound/se_max");
					if(Util.IsValidIndex(gos, i)){
						EffectManager.Play("prefabs/effect/Heal", gos[i].transform.position + new Vector3(0f, 1.5f, 0f), null);
					}
					var player = Util.GetPlayerController();
					if(player != null){
						player.AddHp(1);
					}
					return 0;
				default:
					Singleton<SoundManager>.Instance.PlaySe("sound/se_item");
					// Stores Util.Inc of the current count; new ids start at 1.
					if(aquiredItemIds.ContainsKey(itemId)){
						aquiredItemIds[itemId] = Util.Inc(aquiredItemIds[itemId]);
					}
					else{
						aquiredItemIds[itemId] = 1;
					}
					return aquiredItemIds[itemId];
			}
		}
		/// <summary>
		/// True only while the id has unsaved pickups; saved entries are removed by
		/// SaveAquiredItems.
		/// </summary>
		public bool IsAquired(int itemId){
			return aquiredItemIds.ContainsKey(itemId);
		}

		public void SaveAquiredItems(bool isGoal){
			// 「!置けるアイテム」は進行のどちらでも置けるが、
			// カウントまでは増やさない（ゴール時のみ増やす）
			List<int> removeKeys = new List<int>();
			// Keys are collected and removed after the loop because changing a Dictionary during
			// foreach throws InvalidOperationException.
			foreach(int key in aquiredItemIds.Keys){
				int value = aquiredItemIds[key];
				if(SaveAquiredItem(key, value, isGoal)){
					removeKeys.Add(key);
				}
			}
			foreach(int key in removeKeys){
				aquiredItemIds.Remove(key);
			}
			// Persists through SaveManager after all items are added with SaveUtil.AddItem(...,
			// false).
			Singleton<SaveManager>.Instance.Save();
		}

		/// <summary>
		/// Returns true when the count was written, so the caller drops that entry. Stage and
		/// character items are always written, misc only for coin 1000, and stickers at the goal or
		/// when not rare; rare stickers before the goal return false and stay pending.
		/// </summary>
		private bool SaveAquiredItem(int itemId, int count, bool isGoal){
			int type = ItemData.GetItemType(itemId);
			switch(type) {
				case ItemData.TypeStage:
					SaveUtil.AddItem(itemId, count, false);
					return true;
				case ItemData.TypeCharacter:
					SaveUtil.AddItem(itemId, count, false);
					return true;
				case ItemData.TypeMisc:
					if(itemId == 1000){
						SaveUtil.AddCoin(count, false);
						return true;
					}
					break;
				case ItemData.TypeSticker:
					if(isGoal){
						SaveUtil.AddItem(itemId, count, false);
						return true;
					}
					var itemData = OdsData.GetItem(itemId);
					if(!itemData.IsRare()){
						SaveUtil.AddItem(itemId, count, false);
						return true;
					}
					break;
			}
			return false;
		}
		private bool IsRareSticker(int itemId){
			if(ItemData.GetItemType(itemId) != ItemData.TypeSticker){
				return false;
			}
			var itemData = OdsData.GetItem(itemId);
			return itemData.IsRare();
		}

		public void RemoveAll(){
			for (int i = 0; i < StageItemSetter.ItemMax; i++)
			{
				Remove(i);
			}
		}

		/// <summary>
		/// Counts Initialising and Located slots alike, jumping from one non-empty slot to the next
		/// through FindNotEmpty.
		/// </summary>
		public int Count(){
			int c = 0;
			int i = 0;
			while(true){
				i = FindNotEmpty(i);
				if(i < 0){
					break;
				}
				c++;
				++i;
			}
			return c;
		}
		public int Count(int id){
			int c = 0;
			int i = 0;
			while(true){
				i = FindNotEmpty(i);
				if(i < 0){
					break;
				}
				if(itemIds[i] == id){
					c++;
				}
				++i;
			}
			return c;
		}

		/// <summary>
		/// Returns the first slot whose object is go, or -1; a null go returns -1 before the scan,
		/// so Initialising slots with null objects are never matched.
		/// </summary>
		public int Find(GameObject go, int start = 0){
			if(go == null){
				return -1;
			}
			for (int i = 0; i < StageItemSetter.ItemMax; i++)
			{
				if(gos[i] == go){
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Linear scan from start; -1 when no slot matches or start is at least ItemMax.
		/// </summary>
		int FindByState(State s, int start = 0){
			for (int i = start; i < StageItemSetter.ItemMax; i++)
			{
				if(state[i] == s){
					return i;
				}
			}
			return -1;
		}
		int FindByNotState(State s, int start = 0){
			for (int i = start; i < StageItemSetter.ItemMax; i++)
			{
				if(state[i] != s){
					return i;
				}
			}
			return -1;
		}
		public int FindEmpty(int start = 0){
			return FindByState(State.Empty, start);
		}
		int FindNotEmpty(int start = 0){
			return FindByNotState(State.Empty, start);
		}
		int FindLocated(int start = 0){
			return FindByState(State.Located, start);
		}

		public bool Exists(float x, float y){
			return 0 <= FindByPosition(x, y);
		}
		/// <summary>
		/// Compares rounded coordinates, so stored 3.4 and a query of 2.6 both round to 3 and
		/// match; Initialising slots count too, which stops two items from sharing a tile.
		/// </summary>
		public int FindByPosition(float x, float y, int start = 0){
			for (int i = start;; i++){
				i = FindNotEmpty(i);
				if(i < 0){
					break;
				}
				if(Mathf.Round(xs[i]) == Mathf.Round(x) && Mathf.Round(ys[i]) == Mathf.Round(y)){
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Expands counts into repeated ids: an id counted 3 times appears three times. A type of
		/// -1 means every type, and the order follows the dictionary's keys.
		/// </summary>
		public int[] GetAqruiredItemIds(int type = ItemData.TypeMisc){
			List<int> itemIds = new List<int>();
			foreach(int itemId in aquiredItemIds.Keys){
				int count = aquiredItemIds[itemId];
				if(type == -1 || type == ItemData.GetItemType(itemId)){
					for (int i = 0; i < count; i++)
					{
						itemIds.Add(itemId);
					}
				}
			}
			return itemIds.ToArray();
		}
		
		
		/// <summary>
		/// Z at which the next forward item is tried; 0 means no point has been drawn yet.
		/// </summary>
		float autoSetPoint;
		public float AutoSetPoint{
			get { return autoSetPoint; }
			set { autoSetPoint = value; }
		}

		/// <summary>
		/// Once v.z reaches autoSetPoint, for example point 45 and v.z 45 giving d = 0, it tries to
		/// place an item. Only success pushes the point further by Util.RandomInt(30, 60), so
		/// failures retry on every later call.
		/// </summary>
		public void UpdateRandomForwardSet(Vector3 v){
			if(autoSetPoint == 0f){
				autoSetPoint = Util.RandomInt(30, 60);
			}
			var d = autoSetPoint - v.z;
			if(0f < d){
				return;
			}
			if(SetRandomForward(v)){
				autoSetPoint += Util.RandomInt(30, 60);
			}
		}
		/// <summary>
		/// Picks x from Util.RandomInt(-5, 5) and y as rounded v.z plus 10 plus Util.RandomInt(0,
		/// ItemMax), then rejects tiles within 5 of the start or goal line, off the map, unsafe,
		/// with an obstacle or already holding an item. It returns true once the checks pass,
		/// whatever SetRandom returns, so the forward point advances even when every slot is full.
		/// </summary>
		public bool SetRandomForward(Vector3 v){
			int randomRangeX = 5;
			int x = Util.RandomInt(-randomRangeX, randomRangeX);
			int y = Mathf.RoundToInt(v.z) + 10 + Util.RandomInt(0, ItemMax);
			if(GameStatus.hasStart && y < GameStatus.startY + 5f){
				return false;
			}
			if(GameStatus.hasGoalLine && GameStatus.goalLineY - 5f < y){
				return false;
			}
			if(!Singleton<Map>.Instance.Exists(x, y)){
				return false;
			}
			if(!MapUtil.IsSafeTile(x, y)){
				return false;
			}
			if(MapUtil.ObstacleExists(x, y)){
				return false;
			}
			if(Exists(x, y)){
				return false;
			}
			SetRandom(x, y);
			return true;
		}
	}
}
