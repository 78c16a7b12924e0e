/*
 * Holds five inspector-set groups of bullet start transforms for one cannon mount, one group per
 * upgrade level. GetTransformArr returns the group for levels 1 to 5.
 */
using UnityEngine;

public class CannonStartPoint : MonoBehaviour {
	public Transform [] BulletStartPointsLevel1=new Transform[5];
	public Transform [] BulletStartPointsLevel2=new Transform[5];
	public Transform [] BulletStartPointsLevel3=new Transform[5];
	public Transform [] BulletStartPointsLevel4=new Transform[5];
	public Transform [] BulletStartPointsLevel5=new Transform[5];
	public Transform[] GetTransformArr(int level)
	{
			Transform[] arr;
			if(level==1)
			{
					arr=BulletStartPointsLevel1;
			}
			else if(level==2)
			{
					arr=BulletStartPointsLevel2;
			}
			
			else if(level==3)
			{
					arr=BulletStartPointsLevel3;
			}			
			else if(level==4)
			{
					arr=BulletStartPointsLevel4;
			}			
			else if(level==5)
			{
					arr=BulletStartPointsLevel5;
			}			
			else
					arr=new Transform[0];
			return arr;

	}
}
