/*
 * Links waypoints into a chain through next, stores the one flagged isStart in the shared static
 * start during Awake, and draws the chain in the editor as red cubes joined by green lines.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	
	public static WayPoint start;//起点
	
	public WayPoint next;//下一个进点
	public bool isStart;
	
	public Vector3 CalculateTargetPosition(Vector3 position)
	{
		// For example, a position 4 units away gets next's position, and one 8 units away gets
		// this waypoint's position.
		if (Vector3.Distance(transform.position, position) < 6.0f)//小于6则认为距离很近
			return next.transform.position;//返回下一个进点
		else
			return transform.position;//返回当前位置
	}	
	
	void Awake()
	{	
		if(!next)//如果没有指定通向下一个地点
			Debug.Log("This waypoint is not connected,you need to set the next waypoint!", this);
		if(isStart)//如果是起点
			start=this;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;//红色，画当前进点的标点
		Gizmos.DrawCube(transform.position,new Vector3(1,1,1));
		
		if (next)//如果有下一个地点
		{
			Gizmos.color = Color.green;//绿色
			Gizmos.DrawLine(transform.position, next.transform.position);//画连线
		}
	}
	
	void Start () {
	}	
	
	void Update () {
	}
}
