/*
 * Turns pointer input into sticker edits on the ground map and routes each edit through an
 * undo-capable command manager. Update dispatches on Mode to a per-mode handler. The Set, Move and
 * Remove handlers read GameInput press, click, hold and release events, raycast the pointer to the
 * ground or to a sticker, and call the Do*Command methods. Those methods validate against the
 * StickerSetter singleton and hand a do/undo delegate pair to CommandManager. The fields dragMode,
 * selectingObject, selectingObjectClone and timer carry state from a press to the later hold,
 * click and release frames, so Update must run once per frame.
 */
using com.valmeto.lib.core;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeVo {

public class StickerEditOperation
{
    public enum OperationMode
    {
        View,
        Set,
        Move,
        Remove,
    }

    /// <summary>
    /// Edit means the current press is acting on stickers and camera swiping is held off; View
    /// means the press no longer edits anything.
    /// </summary>
    public enum DragMode
    {
        Edit,
        View,
    }

    private CameraController camera;
    private CommandManager commandManager;
    private OperationMode operationMode;
    private DragMode dragMode;
    /// <summary>
    /// Sticker picked by a Move or Remove press; Move mode clears it on release, while Remove mode
    /// leaves it set until the next press on a sticker.
    /// </summary>
    private GameObject selectingObject;
    /// <summary>
    /// Drag preview in Move mode: a copy of selectingObject that follows the pointer and is
    /// destroyed on release.
    /// </summary>
    private GameObject selectingObjectClone;
    /// <summary>
    /// Countdown started on press in Set and Remove modes; once its Update reports true during the
    /// hold, dragMode drops to View, so a later click commits nothing.
    /// </summary>
    private Timer timer = new Timer();
    private int itemId;
    private static Action asg;

    public StickerEditOperation(CameraController camera)
    {
        this.camera = camera;
        this.commandManager = new CommandManager();
    }

    public OperationMode Mode
    {
        get
        {
            return this.operationMode;
        }

        set
        {
            this.operationMode = value;
        }
    }

    public int ItemId
    {
        get
        {
            return this.itemId;
        }

        set
        {
            // Negative ids are ignored and the previous value is kept.
            if (value < 0)
            {
                return;
            }

            this.itemId = value;
        }
    }

    public void Update()
    {
        // All sticker editing pauses while any object named tutorial exists in the scene.
        if (GameObject.Find("tutorial") != null)
        {
            return;
        }
        switch (this.operationMode)
        {
            case OperationMode.View:
                this.UpdateStickerViewMode();
                break;

            case OperationMode.Set:
                this.UpdateStickerSetMode();
                break;

            case OperationMode.Move:
                this.UpdateStickerMoveMode();
                break;

            case OperationMode.Remove:
                this.UpdateStickerRemoveMode();
                break;
        }
    }

    private void UpdateStickerViewMode()
    {
    }

    private void UpdateStickerSetMode()
    {
    // A press anywhere arms placement and starts a 5-second countdown; a click places a sticker
    // only if it comes while still in Edit.
    if (Singleton<GameInput>.Instance.IsDown())
    {
        this.dragMode = DragMode.Edit;
        this.timer.InitCountDown(5f, null);
    }
	
    if (Singleton<GameInput>.Instance.IsClick() && this.dragMode == DragMode.Edit)
	{
        Vector3 v3;
        if (Util.TryHitScreenPointToGround(Singleton<GameInput>.Instance.GetPos(), out v3))
        {
            this.DoSetCommand(this.itemId, v3);
        }
    }

        // While the press is held, the countdown advances; when it reports done, the press is
        // treated as View and swipe suppression stops.
        if (Singleton<GameInput>.Instance.IsButton())
        {
            if(this.timer.Update())
            {
                this.dragMode = DragMode.View;
            }

            if(this.dragMode == DragMode.Edit)
            {
                // Renewed on every held frame while editing, so camera swiping comes back soon
                // after editing ends.
                this.camera.DisableSwipeUpdateTemporary(2);
            }
        }
    }

    private void UpdateStickerMoveMode()
    {
        // Pressing on a sticker starts a drag: the original is dimmed to 75% grey and a clone is
        // made to show the drop point. Pressing elsewhere sets View, so release and hold do
        // nothing.
        if (Singleton<GameInput>.Instance.IsDown())
        {
            RaycastHit hit;
            if (Util.TryHitScreenPointToSticker(out hit))
            {
                this.dragMode = DragMode.Edit;
                this.selectingObject = hit.transform.gameObject;
                this.selectingObjectClone = Util.Clone(this.selectingObject);
                this.selectingObject.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f);
            }
            else
            {
                this.dragMode = DragMode.View;
            }
        }

        // On release, a drag in Edit commits the move to the ground point under the pointer; the
        // tint and the clone are then cleared whether or not the move was accepted.
        if (Singleton<GameInput>.Instance.IsUp())
        {
            Vector3 v3;
            if (this.dragMode == DragMode.Edit)
            {
                if (Util.TryHitScreenPointToGround(Singleton<GameInput>.Instance.GetPos(), out v3))
                {
                    this.DoMoveCommand(this.selectingObject, v3);
                }
            }

            // dragMode is not reset here; the next press sets it again.
            if (this.selectingObject != null)
            {
                this.selectingObject.GetComponent<SpriteRenderer>().color = Color.white;
                GameObject.Destroy(this.selectingObjectClone);
                this.selectingObject = null;
            }
        }

        if (Singleton<GameInput>.Instance.IsButton())
        {
            if (this.dragMode == DragMode.Edit)
            {
                this.camera.DisableSwipeUpdateTemporary(2);

                Vector3 v3;
                if (Util.TryHitScreenPointToGround(Singleton<GameInput>.Instance.GetPos(), out v3))
                {
                    // The clone sits on the map surface via CalcStickerPosition, but its x and z
                    // are the raw hit values, not rounded cells.
                    this.selectingObjectClone.transform.position = StickerSetter.CalcStickerPosition(v3.x, v3.z);
                }
            }
        }
    }

    private void UpdateStickerRemoveMode()
    {
        // Pressing on a sticker selects it and starts the same 5-second countdown as Set mode; a
        // click before the countdown ends removes that sticker.
        if (Singleton<GameInput>.Instance.IsDown())
        {
            RaycastHit hit;
            if (Util.TryHitScreenPointToSticker(out hit))
            {
                this.dragMode = DragMode.Edit;
                this.selectingObject = hit.transform.gameObject;
                this.timer.InitCountDown(5f, null);
            }
            else
            {
                this.dragMode = DragMode.View;
            }
        }
			
        if (Singleton<GameInput>.Instance.IsClick() && this.dragMode == DragMode.Edit)
        {
            this.DoRemoveCommand(this.selectingObject);
        }

        if (Singleton<GameInput>.Instance.IsButton())
        {
            if (this.timer.Update())
            {
                this.dragMode = DragMode.View;
            }
        
            if (this.dragMode == DragMode.Edit)
            {
                this.camera.DisableSwipeUpdateTemporary(2);
            }
        }
    }

    /// <summary>
    /// Rejects with the se_no sound in three cases: a non-empty slot already rounds to the same
    /// cell, all StickerMax slots are used, or the item id fails validation. Id 100000 is checked
    /// with FileUtil.OriginalStickerExists instead of OdsData.
    /// </summary>
    public void DoSetCommand(int itemId, Vector3 v3)
    {
        bool doSet = true;

        if (Singleton<StickerSetter>.Instance.Exists(v3.x, v3.z))
        {
            doSet = false;
        }

        // The free slot is chosen now and captured by both delegates, so undo removes exactly the
        // slot the do delegate filled.
        int index = Singleton<StickerSetter>.Instance.FindEmpty();
        if (index < 0)
        {
            doSet = false;
        }

        if (itemId == 100000)
        {
            if (!FileUtil.OriginalStickerExists())
            {
                doSet = false;
            }
        }
        else if (!OdsData.DoesItemExist(itemId, ItemData.TypeSticker))
        {
            doSet = false;
        }

            if (doSet)
        {
            this.commandManager.Do(
                delegate()
                {
                    Singleton<StickerSetter>.Instance.Set(index, itemId, v3.x, v3.z);
                    Singleton<SoundManager>.Instance.PlaySe("sound/se_load");
                },
                delegate()
                {
                    Singleton<StickerSetter>.Instance.Remove(index);
                });
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_no");
        }
    }

    /// <summary>
    /// The destination check counts every non-empty slot, including the moved sticker itself, so
    /// dropping it back into its own cell plays se_no and records no command.
    /// </summary>
    public void DoMoveCommand(GameObject go, Vector3 v3)
    {
        bool doMove = true;

        if (Singleton<StickerSetter>.Instance.Exists(v3.x, v3.z))
        {
            doMove = false;
        }

        int index = Singleton<StickerSetter>.Instance.Find(go);
        if (index < 0)
        {
            doMove = false;
        }
        
        if (doMove)
        {
            // The old position is read before the command is built so undo can restore it; GetY
            // returns the stored second coordinate, which is world z.
            float undoX = Singleton<StickerSetter>.Instance.GetX(index);
            float undoY = Singleton<StickerSetter>.Instance.GetY(index);

            this.commandManager.Do(
                delegate()
                {
                    Singleton<StickerSetter>.Instance.SetPosition(go, v3);
                    Singleton<SoundManager>.Instance.PlaySe("sound/se_load");
                },
                delegate()
                {
                    Singleton<StickerSetter>.Instance.SetPosition(go, undoX, undoY);
                });
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_no");
        }
    }

    public void DoRemoveCommand(GameObject go)
    {
        // An object not found in any slot plays se_no and records nothing.
        int index = Singleton<StickerSetter>.Instance.Find(go);
        if (index < 0)
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_no");
            return;
        }

        // Undo re-adds the item through Set(itemId, x, y), which takes the first empty slot and
        // builds a new GameObject on a later frame. The restored sticker may therefore sit at
        // another index, and the removed GameObject is not reused.
        int undoItemId = Singleton<StickerSetter>.Instance.GetItemId(index);
        float undoX = Singleton<StickerSetter>.Instance.GetX(index);
        float undoY = Singleton<StickerSetter>.Instance.GetY(index);

        this.commandManager.Do(
            delegate()
            {
                Singleton<StickerSetter>.Instance.Remove(index);
                Singleton<SoundManager>.Instance.PlaySe("sound/se_load");
            },
            delegate()
            {
                Singleton<StickerSetter>.Instance.Set(undoItemId, undoX, undoY);
            });
    }

    public void DoRemoveAllCommand()
    {
        // Snapshots only Located slots; a slot still Initialising is cleared by RemoveAll but is
        // not restored by undo.
        var undoItemIds = new List<int>();
        var undoItemXs = new List<float>();
        var undoItemYs = new List<float>();
        {
            foreach (var index in Singleton<StickerSetter>.Instance.EnumPlacedStickerIndices())
            {
                undoItemIds.Add(Singleton<StickerSetter>.Instance.GetItemId(index));
                undoItemXs.Add(Singleton<StickerSetter>.Instance.GetX(index));
                undoItemYs.Add(Singleton<StickerSetter>.Instance.GetY(index));
            }
        }

        this.commandManager.Do(
            delegate()
            {
                Singleton<StickerSetter>.Instance.RemoveAll();
            },
            delegate()
            {
                // Restoring goes through Set, so each entry is validated again and placed in the
                // first empty slot; entries whose id no longer validates are dropped.
                for (var i = 0; i < undoItemIds.Count; ++i)
                {
                    Singleton<StickerSetter>.Instance.Set(undoItemIds[i], undoItemXs[i], undoItemYs[i]);
                }
            });
    }

    public void Undo()
    {
        this.commandManager.Undo();
    }

    public int GetUndoCount()
    {
        return this.commandManager.GetUndoCount();
    }

    public int GetRedoCount()
    {
        return this.commandManager.GetRedoCount();
    }
}

}
