/*
 * Shows the soldier count of the linked fangZheng through NumberShow, redrawing it every frame.
 */
using UnityEngine;

public class ChubingDigital:MonoBehaviour
{
	public FangZheng fangZheng;
	public GameObject Left;
	public GameObject Right;
	public GameObject Middle;
	private NumberShow numberShow;
	private float[] Lefts=new float[]{-0.0428f,-0.069f,-0.09f,-0.107f};
	private float[] Rights=new float[]{0.0428f,0.069f,0.09f,0.107f};
	private float[] MiddleScales=new float[]{1f,1.625f,2.22f,2.69f};
	
	void Start()
	{
		numberShow=GetComponent<NumberShow>();
	}
	
	void Update()
	{
        // fangZheng must be assigned; the count is read again on every frame.
        numberShow.DrawNumbers_DefaultPos(fangZheng.XiaoBingCount);
	}
	
	public void Init()
	{
		ResetNumberBG();
	}

	private void ResetNumberBG()
	{
		int index,index1,index2;
		Vector3 left,right,mid;
	}
	
	public void Dispose()
	{
		numberShow.Dispose();
	}
}
