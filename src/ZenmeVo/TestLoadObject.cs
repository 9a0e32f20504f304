/*
 * Previews object records one at a time by putting each record's mesh prefab, plus an axes prefab,
 * under the player object. currentObjectIndex is a position in the array from
 * OdsData.GetObjectIds, and currentObjectId is the id on screen. Arrow keys, H/L and the prev/next
 * buttons step the index. The list picker loads directly by id and leaves the index unchanged, so
 * later steps start from the old index. Dragging with button 0 rotates the player, and the zoom
 * and reset buttons change the main camera's orthographic size. While the picker is open,
 * isRunningMenu stops Update from reading input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace ZenmeVo
{
	public class TestLoadObject : MonoBehaviour
	{
		private int currentObjectId;
		private int currentObjectIndex;
		/// <summary>
		/// True only between opening the object picker and its callback.
		/// </summary>
		private bool isRunningMenu = false;

		private GameObject player;

		//----------

		void Start()
		{
			player = Util.GetPlayer();

			InitUi();

			LoadObjectByIndex(currentObjectIndex);
		}

		void Update()
		{
			if (isRunningMenu)
			{
				return;
			}

			//回転
			if (GameInput.Instance.IsButton(0))
			{
				// Pointer deltas are divided by 4: a horizontal drag of 8 turns the player 2
				// degrees about y, and vertical drags turn it about x.
				float delimitter = 4.0f;
				float dx = GameInput.Instance.GetDx() / delimitter;
				float dy = GameInput.Instance.GetDy() / delimitter;
				float dz = 0.0f;
				player.transform.Rotate(new Vector3(dy, dx, dz));
			}

			//切り替え
			if (Input.GetKeyDown(KeyCode.LeftArrow)) {
				LoadNextObject(-1);
			} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
				LoadNextObject(+1);
			} else if (Input.GetKeyDown(KeyCode.H)) {
				LoadNextObject(-1);
			} else if (Input.GetKeyDown(KeyCode.L)) {
				LoadNextObject(+1);
			}
		}

		private void OnGUI()
		{
			LinearLayoutDrawer d = LinearLayoutDrawer.Create();
			d.Draw();
			d.Draw();
			if (player != null)
			{
				d.DrawStringf("rotate:{0}", player.transform.eulerAngles);
			}

			d.DrawStringf("orthographicSize:{0}", Camera.main.orthographicSize);
			d.Draw();

			// Reads currentObjectId, which is set even when LoadObject returns early, so the label
			// names the requested object.
			ObjectData od = OdsData.GetObject(currentObjectId);
			d.DrawStringf("current obj:{0} - {1}", od.Id, od.Name);
		}

		private void InitUi()
		{
			float buttonX = 0.0f;
			float buttonY = 0.0f;

			ButtonBuilder bb = new ButtonBuilder();
			// Anchor and pivot both sit at the top right, so positions are offsets from that
			// corner going left and down.
			bb.SetLabel("オブジェクト切替").
				SetAnchor(1.0f, 1.0f).SetPivot(1.0f, 1.0f).
				SetPosition( buttonX, buttonY ).
				SetSize( 100.0f, 100.0f ).
				SetAction(() => {
					isRunningMenu = true;
					UIUtil.OpenObjectList((int i, int v) => {
						isRunningMenu = false;
						// A negative id from the picker means nothing was chosen; the flag is
						// cleared first so input resumes either way.
						if ( v < 0 ) {
							return;
						}
						LoadObject(v);
					});
				});
			bb.Show();

			buttonX = -100.0f;
			buttonY -= 100.0f;
			bb = new ButtonBuilder();
			// Second row at y -100: "前" at x -100 and "次" at x 0, placed beside it by reusing this
			// builder.
			bb.SetLabel("前").
				SetAnchor(1.0f, 1.0f).SetPivot(1.0f, 1.0f).
				SetPosition( buttonX, buttonY ).
				SetSize( 100.0f, 100.0f ).
				SetAction(() => {
					LoadNextObject(-1);
				});
			bb.Show();

			buttonX += 100.0f;
			bb.SetLabel("次").
				SetAnchor(1.0f, 1.0f).SetPivot(1.0f, 1.0f).
				SetPosition( buttonX, buttonY ).
				SetSize( 100.0f, 100.0f ).
				SetAction(() => {
					LoadNextObject(+1);
				});
			bb.Show();

			buttonX = -100.0f;
			buttonY -= 100.0f;
			bb = new ButtonBuilder();
			bb.SetLabel("ズームアウト").
				SetAnchor(1.0f, 1.0f).SetPivot(1.0f, 1.0f).
				SetPosition( buttonX, buttonY ).
				SetSize( 100.0f, 100.0f ).
				SetAction(() => {
					Camera.main.orthographicSize += 0.3f;
				});
			bb.Show();
			buttonX += 100.0f;
			bb.SetLabel("ズームイン").
				SetAnchor(1.0f, 1.0f).SetPivot(1.0f, 1.0f).
				SetPosition( buttonX, buttonY ).
				SetSize( 100.0f, 100.0f ).
				SetAction(() => {
					Camera.main.orthographicSize -= 0.3f;
				});
			bb.Show();

			buttonX = 0.0f;
			buttonY -= 100.0f;
			bb = new ButtonBuilder();
			bb.SetLabel("リセット").
				SetAnchor(1.0f, 1.0f).SetPivot(1.0f, 1.0f).
				SetPosition( buttonX, buttonY ).
				SetSize( 100.0f, 100.0f ).
				SetAction(() => {
					// Restores size 5 and zero rotation; the object shown stays the same.
					Camera.main.orthographicSize = 5.0f;
					GameObject p = Util.GetPlayer();
					p.transform.eulerAngles = Vector3.zero;
				});
			bb.Show();
		}

		/** 次のオブジェクトをロードする */
		private bool LoadNextObject(int addend)
		{
			currentObjectIndex = nextObjectIdIndex(addend);
			return LoadObjectByIndex(currentObjectIndex);
		}
		/** オブジェクトをロードする */
		private bool LoadObjectByIndex(int oidIndex)
		{
			int[] objectIds = OdsData.GetObjectIds();
			// The index must lie inside the array; an empty id list makes any index fail here.
			int oid = objectIds[oidIndex];
			return LoadObject(oid);
		}
		/** オブジェクトをロードする */
		private bool LoadObject(int oid)
		{
			currentObjectId = oid;

			GameObject p = Util.GetPlayer();
			if (p == null)
			{
				return false;
			}

			// GetComponentsInChildren includes the player itself, so every object under it that
			// has a MeshFilter is destroyed, clearing the previous model before the new one is
			// added.
			MeshFilter[] meshFilters = p.GetComponentsInChildren<MeshFilter>();
			foreach (MeshFilter meshFilter in meshFilters)
			{
				GameObject.Destroy(meshFilter.gameObject);
			}

			ObjectData od = OdsData.GetObject(oid);
			string prefabName = od.Prefab;
			if (prefabName == null)
			{
				return false;
			}

			GameObject objectPrefab = ResourceManager.GetObjectMeshPrefab(prefabName);
			if (objectPrefab == null)
			{
				return false;
			}

			GameObject obj = GameObject.Instantiate(objectPrefab);
			obj.transform.SetParent( p.transform, false );
			// An axes marker is added under the player on every successful load, beside the mesh.
			objectPrefab = ResourceManager.GetPrefab("prefabs/Axes");
			GameObject axes = GameObject.Instantiate(objectPrefab);
			axes.transform.SetParent( p.transform, false );
			return true;
		}

		/** 次のオブジェクトのインデックスを取得する */
		private int nextObjectIdIndex(int addend)
		{
			int length = OdsData.GetObjectIds().Length;
			// Passes the current index, bounds 0 and length-1, and the step to Util.Incr; the new
			// index comes from there.
			return Util.Incr( currentObjectIndex, 0, length - 1, addend );
		}
	}
}
