/*
 * Sways each grandchild whose parent's name starts with "jiggle" along world x and y using sine
 * waves. On the first Update after IntervalControl is ready, each such transform records its start
 * position and draws random phases, speeds and amounts from the inspector Ranges. TTUpdate then
 * advances each phase in degrees and offsets the position from the recorded origin. When a phase
 * passes 360, it restarts at 0 with a new speed and amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class VegetationJigglerObject
{
	public Transform trans;
	public Vector3 originalPos;
	public Vector3 originalRot;
	public float cXSin;
	public float cYSin;
	public float rotSpeed;
	public float rotAmount;
	public float xMoveSpeed;
	public float xMoveAmount;
	public float yMoveSpeed;
	public float yMoveAmount;
}

[System.Serializable]
public class Range
{
	public float min;
	public float max;

	/// <summary>
	/// Random.Range on floats returns a value from min to max, both included.
	/// </summary>
	public float GetRand()
	{
		return Random.Range(min, max);
	}
}

public class VegetationJiggler : MonoBehaviour {
	public Range xMoveSpeedRange;
	public Range xMoveAmountRange;
	public Range yMoveSpeedRange;
	public Range yMoveAmountRange;

	private List<VegetationJigglerObject> jigglerObjects = new List<VegetationJigglerObject>();
	private int jiggleCount = 0;
	private bool _addedToIntervalControl = false;

	void Start () {

	}

	void Update()
	{
		if(!_addedToIntervalControl && IntervalControl.isInitted)
		{
			_addedToIntervalControl = true;
			foreach(Transform child in transform)
			{
				if(child.name.StartsWith("jiggle"))
				{
					foreach(Transform jiggleTrans in child)
					{
						VegetationJigglerObject jigglerObject = new VegetationJigglerObject
						{
							trans = jiggleTrans,
							originalPos = jiggleTrans.transform.position,
							originalRot = jiggleTrans.rotation.eulerAngles,
							cXSin = Random.Range(0, 360),
							cYSin = Random.Range(0, 360),
							xMoveSpeed = xMoveSpeedRange.GetRand(),
							xMoveAmount = xMoveAmountRange.GetRand(),
							yMoveSpeed = yMoveSpeedRange.GetRand(),
							yMoveAmount = yMoveAmountRange.GetRand(),
						};

						jigglerObjects.Add(jigglerObject);
					}
				}
			}

			// The count is cached here, so transforms added to the list later are not visited.
			jiggleCount = jigglerObjects.Count;

			IntervalControl.registerFrameCallBack(TTUpdate, 2, true);
		}
	}

	void OnDestroy()
	{
		IntervalControl.removeFrameCallBack(TTUpdate);
	}

	void TTUpdate(float deltaTime) {
		for(int i = 0; i < jiggleCount; i++)
		{
			VegetationJigglerObject jigObj = jigglerObjects[i];
			// Destroyed transforms compare equal to null in Unity, so they are skipped instead of
			// throwing.
			if(jigObj == null || jigObj.trans == null)
				continue;

			jigObj.cXSin += jigObj.xMoveSpeed * deltaTime;
			if(jigObj.cXSin > 360)
			{
				// Resetting to 0 rather than subtracting 360 drops the overshoot: a phase of 361
				// becomes 0, a one-degree jump.
				jigObj.cXSin = 0;
				jigObj.xMoveSpeed = xMoveSpeedRange.GetRand();
				jigObj.xMoveAmount = xMoveAmountRange.GetRand();
			}

			jigObj.cYSin += jigObj.yMoveSpeed * deltaTime;
			if(jigObj.cYSin > 360)
			{
				jigObj.cYSin = 0;
				jigObj.yMoveSpeed = yMoveSpeedRange.GetRand();
				jigObj.yMoveAmount = yMoveAmountRange.GetRand();
			}
		
			// Only x and y move; z comes from the origin and the rotation is left unchanged.
			jigObj.trans.position = new Vector3(jigObj.originalPos.x + Mathf.Sin(Mathf.Deg2Rad * jigObj.cXSin) * jigObj.xMoveAmount, jigObj.originalPos.y + Mathf.Sin(Mathf.Deg2Rad * jigObj.cYSin) * jigObj.yMoveAmount, jigObj.originalPos.z);
		}
	}
}
