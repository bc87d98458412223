/*
 * A collectible bug that steps one tile at a time across blank tiles of the zone grid, driven by
 * the Idle and MoveToPoint states it registers with SimpleState. Init must run first, because it
 * sets the zone, marks the start tile occupied, builds the mesh, finds its Animation and applies
 * the pattern texture that the other methods rely on. MoveToPoint_Enter reserves a free neighbor
 * tile by raising its bugCount and tweens there with HOTween. The tween's completion releases the
 * start tile and clears destElement, which is what ends the state. A touch, or the tile under the
 * bug stopping being blank, collects and destroys the bug through TouchRelease.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BVModels;
using Holoville.HOTween;
public class FSMBug : SimpleState
{
	/// <summary>
	/// Tile under the bug, refreshed in Init and at each MoveToPoint_Enter.
	/// </summary>
	private ZoneGridElement currentElement;

	private ZoneGridElement startElement;

	/// <summary>
	/// Reserved target tile; null means no move is under way, which MoveToPoint_ExitQuery reports.
	/// </summary>
	private ZoneGridElement destElement;

	public GameObject meshPrefab;

	public int patternID;

	public float moveToPointTime;

	public float moveToPointDelayTimeMin;

	public float moveToPointDelayTimeMax;

	/// <summary>
	/// Counted down in Idle; MoveToPoint may start once it is at or below zero.
	/// </summary>
	private float moveToPointDelayTimer;

	private GameObject mesh;

	private Animation animatedMesh;

	public string fxBugCollect;

	private bool inited;

	public DeltaRemoteSerializable<BugState> serializer;

	/// <summary>
	/// Target set by FaceDirection, approached gradually in MoveToPoint.
	/// </summary>
	private Quaternion rotateTowards = Quaternion.identity;

	public override void RegisterStates()
	{
		editorName = "FSMBug";
		// Idle registers no enter or exit query, only its update and enter callbacks.
		RegisterState("MoveToPoint", MoveToPoint_EnterQuery, MoveToPoint_ExitQuery, MoveToPoint, MoveToPoint_Enter, null);
		RegisterState("Idle", null, null, Idle, Idle_Enter, null);
	}

	public override void Init(int inGuid = -1)
	{
		if (inited)
		{
			return;
		}
		// A passed guid of 1 or more wins; otherwise a guid already at 1 or more is kept, and only
		// a guid below 1 gets a new one.
		if (inGuid >= 1)
		{
			guid = inGuid;
		}
		else if (guid < 1)
		{
			guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
		}
		serializer = new DeltaRemoteSerializable<BugState>(this);
		zone = Zone.instance;
		AudioManager.PlaySound("bv_bug_chirp", base.transform);
		TouchRegister("Collectible");
		base.gameObject.layer = 14;
		// Counting the bug on its start tile makes other bugs skip that tile as a destination.
		currentElement = zone.GetTileAtPosition(base.transform.position);
		if (currentElement != null)
		{
			currentElement.bugCount++;
		}
		mesh = UnityEngine.Object.Instantiate(meshPrefab);
		mesh.transform.parent = base.transform;
		mesh.transform.localPosition = Vector3.zero;
		mesh.transform.rotation = Quaternion.identity;
		// Only direct children of the mesh are searched, and the first one with an Animation is
		// used.
		foreach (Transform item in mesh.transform)
		{
			if (item.GetComponent<Animation>() != null)
			{
				animatedMesh = item.GetComponent<Animation>();
				break;
			}
		}
		// Putting feet and antenna on separate layers lets both clips play at once; the feet stay
		// disabled until a move starts.
		animatedMesh["base_feet"].layer = 0;
		animatedMesh["base_antenna"].layer = 1;
		animatedMesh.Play("base_antenna");
		animatedMesh.Play("base_feet");
		animatedMesh["base_feet"].enabled = false;
		if (patternID <= 0)
		{
			patternID = BugData.instance.GetRandomPatternID();
		}
		// Reading material gives this renderer its own copy, which is patterned and then shared
		// across the whole mesh hierarchy.
		Renderer renderer = FindFirstRenderer(mesh.transform);
		if (renderer != null)
		{
			renderer.material.SetTexture("_MainTex", BugData.instance.GetPatternDefWithID(patternID).patternTex);
			SetNewSharedMat(mesh.transform, renderer.material);
		}
		inited = true;
	}

	public override bool TouchRelease()
	{
		// Unity defers Destroy to the end of the frame, so the tutorial block below still runs.
		BugDataControl.instance.dataManager.removeChild(this);
		BugData.instance.CollectBugWithPatternID(patternID);
		AudioManager.PlaySound("bv_bug_squish", base.transform.position);
		MonoSingleton<FXManager>.instance.CreateDroppedEffect(fxBugCollect, 0f, 2f, 2f, base.transform.position, Quaternion.identity);
		UnityEngine.Object.Destroy(base.gameObject);
		// On the first collection this queues a popup, points a red tutorial arrow at the bug log
		// button and then sets the CollectedBug flag.
		if (!PlayerData.instance.HasPutCollectedABug())
		{
			MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem
			{
				seqType = SequentialPopupType.NoMoney,
				dialogText = LocalizationData.GetString("4431"),
				titleText = LocalizationData.GetString("4237")
			}, false);
			Popup_Bugs bugLog = (Popup_Bugs)HUDManager.instance.GetPopupPrefabWithName("Bug_Log");
			bugLog.arrow = UnityEngine.Object.Instantiate(HUDManager.instance.GetTemplatePrefabWithName("TutorialArrow1")).GetComponent<TutorialArrow>();
			bugLog.arrow.SetRedSkin();
			bugLog.arrow.direction = ZoneTileDirection.Left;
			bugLog.arrow.offset = new Vector3(88f, 0f);
			bugLog.arrow.follow2DTransform = HUDManager.instance.leftButtons.bugLogBtn.transform;
			bugLog.arrow.follow3DTransform = null;
			bugLog.arrow.SetText(LocalizationData.GetString("4331"));
			bugLog.arrow.gameObject.SetActiveRecursively(true);
			PlayerData.instance.SetPlayerFlag(PlayerFlag.CollectedBug);
		}
		return true;
	}

	/// <summary>
	/// Recurses depth-first; only the transform named Shadow_Quad is skipped, but its children are
	/// still visited.
	/// </summary>
	public void SetNewSharedMat(Transform inTrans, Material inMat)
	{
		if (inTrans.name != "Shadow_Quad" && inTrans.GetComponent<Renderer>() != null && inTrans.GetComponent<Renderer>().material != null)
		{
			inTrans.GetComponent<Renderer>().sharedMaterial = inMat;
		}
		foreach (Transform inTran in inTrans)
		{
			SetNewSharedMat(inTran, inMat);
		}
	}

	/// <summary>
	/// Pre-order depth-first search: the node itself, then each child subtree in order; null if
	/// none has a Renderer.
	/// </summary>
	public Renderer FindFirstRenderer(Transform inTrans)
	{
		if (inTrans.GetComponent<Renderer>() != null)
		{
			return inTrans.GetComponent<Renderer>();
		}
		foreach (Transform inTran in inTrans)
		{
			Renderer found = FindFirstRenderer(inTran);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Rotations about z: Up 0, Left +90, Right -90, Down 180; any other value leaves identity.
	/// </summary>
	public void FaceDirection(ZoneTileDirection inDirection)
	{
		Quaternion quaternion = Quaternion.identity;
		switch (inDirection)
		{
		case ZoneTileDirection.Left:
			quaternion = Quaternion.Euler(0f, 0f, 90f);
			break;
		case ZoneTileDirection.Right:
			quaternion = Quaternion.Euler(0f, 0f, -90f);
			break;
		case ZoneTileDirection.Up:
			quaternion = Quaternion.Euler(0f, 0f, 0f);
			break;
		case ZoneTileDirection.Down:
			quaternion = Quaternion.Euler(0f, 0f, 180f);
			break;
		}
		rotateTowards = quaternion;
	}

	public override void FSMUpdate()
	{
		// A missing tile or a non-blank one collects the bug exactly as a touch would.
		ZoneGridElement tileAtPosition = zone.GetTileAtPosition(base.transform.position);
		if (tileAtPosition == null || tileAtPosition.digState != DigStateEnum.Blank)
		{
			TouchRelease();
		}
	}

	public void Idle_Enter()
	{
		animatedMesh["base_feet"].enabled = false;
	}

	public void Idle()
	{
		moveToPointDelayTimer -= Time.deltaTime;
	}

	public bool MoveToPoint_EnterQuery()
	{
		if (moveToPointDelayTimer <= 0f)
		{
			return true;
		}
		return false;
	}

	public void MoveToPoint_Enter()
	{
		// A delay drawn at or below 0.5 becomes 0: 0.4 gives an immediate next move, while 0.8 is
		// kept.
		moveToPointDelayTimer = UnityEngine.Random.Range(moveToPointDelayTimeMin, moveToPointDelayTimeMax);
		moveToPointDelayTimer = ((!(moveToPointDelayTimer > 0.5f)) ? 0f : moveToPointDelayTimer);
		currentElement = zone.GetTileAtPosition(base.transform.position);
		List<ZoneGridElement> freeNeighbors = new List<ZoneGridElement>();
		ZoneGridElement leftTile = zone.GetTileAtPosition(base.transform.position + new Vector3(-1f, 0f, 0f));
		ZoneGridElement rightTile = zone.GetTileAtPosition(base.transform.position + new Vector3(1f, 0f, 0f));
		ZoneGridElement upTile = zone.GetTileAtPosition(base.transform.position + new Vector3(0f, 1f, 0f));
		ZoneGridElement downTile = zone.GetTileAtPosition(base.transform.position + new Vector3(0f, -1f, 0f));
		// A neighbor qualifies only if it exists, is Blank, and has no bug on it or heading to it.
		if (leftTile != null && leftTile.digState == DigStateEnum.Blank && leftTile.bugCount == 0)
		{
			freeNeighbors.Add(leftTile);
		}
		if (rightTile != null && rightTile.digState == DigStateEnum.Blank && rightTile.bugCount == 0)
		{
			freeNeighbors.Add(rightTile);
		}
		if (upTile != null && upTile.digState == DigStateEnum.Blank && upTile.bugCount == 0)
		{
			freeNeighbors.Add(upTile);
		}
		// Down also needs a row below gridSizeY - 4; with gridSizeY 20, row 15 qualifies and row
		// 16 does not.
		if (downTile != null && downTile.digState == DigStateEnum.Blank && downTile.bugCount == 0 && downTile.position.y < (float)(Zone.instance.gridSizeY - 4))
		{
			freeNeighbors.Add(downTile);
		}
		if (freeNeighbors.Count > 0)
		{
			destElement = freeNeighbors[UnityEngine.Random.Range(0, freeNeighbors.Count)];
			// Tile rows grow downward, so world y is -position.y; with the bug at y -3 and the
			// target row 4, -4 - (-3) = -1 and the bug faces Down.
			if (destElement.position.y * -1f - base.transform.position.y < 0f)
			{
				FaceDirection(ZoneTileDirection.Down);
			}
			else if (destElement.position.y * -1f - base.transform.position.y > 0f)
			{
				FaceDirection(ZoneTileDirection.Up);
			}
			else if (destElement.position.x - base.transform.position.x < 0f)
			{
				FaceDirection(ZoneTileDirection.Left);
			}
			else if (destElement.position.x - base.transform.position.x > 0f)
			{
				FaceDirection(ZoneTileDirection.Right);
			}
			// The target is reserved before moving, and the start tile is released only on
			// completion, so both tiles count the bug during the tween.
			destElement.bugCount++;
			startElement = currentElement;
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("position", new Vector3(destElement.position.x, destElement.position.y * -1f, base.transform.position.z));
			tweenParms.Ease(EaseType.EaseInOutSine);
			// Clearing destElement here is what lets MoveToPoint_ExitQuery end the state.
			tweenParms.OnComplete(delegate
			{
				destElement = null;
				startElement.bugCount--;
			});
			HOTween.To(base.transform, moveToPointTime, tweenParms);
			animatedMesh["base_feet"].enabled = true;
		}
		else
		{
			// With no free neighbor the exit query passes at once, and the reset delay makes the
			// bug wait again.
			destElement = null;
		}
	}

	public bool MoveToPoint_ExitQuery()
	{
		return destElement == null;
	}

	public void MoveToPoint()
	{
		if (base.transform.rotation != rotateTowards)
		{
			// Each frame covers deltaTime*10 of the remaining turn, about 0.17 at 60 fps.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotateTowards, Time.deltaTime * 10f);
		}
	}
}
