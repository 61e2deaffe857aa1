/*
 * Keeps weapon hit points outside a flat boundary of edges on the XZ plane. Start gathers the
 * child CALMEVIO_WeaponCollider components. Each LateUpdate, LineSet pushes points with positive
 * _ForceTime back to WeaponLength from any edge they come within, and that collider's TurnOver
 * receives the point on the edge.
 */
using UnityEngine;
[System.Serializable]
public class WeaponEasyCollider :  MonoBehaviour {

	/// <summary>
	/// Boundary vertices in order; consecutive pairs form edges, and OnDrawGizmos flattens their y
	/// to zero.
	/// </summary>
	public Vector3[] LinePoints = new Vector3[0];

	int LinePointsLength;
	public bool IfShut = true ;

	//武器位置
	public Transform[] HitPoints;
	public CALMEVIO_WeaponCollider[] HitPointsCollider;
	
	private int HitPointsLength;

	Vector3  _p;
	Vector3  normal;
	float Dis;
	
	float disX;
	float disY;
	float dis;
	
	Vector3 Dir;

	public virtual void   Start (){ GetWeapons(); }

    public virtual void GetWeapons()
    {
		Component[] HitPointCollidersIn  = gameObject.GetComponentsInChildren(typeof(CALMEVIO_WeaponCollider));
        HitPointsCollider = new CALMEVIO_WeaponCollider[HitPointCollidersIn.Length]; 
        HitPoints = new Transform[HitPointCollidersIn.Length]; 
        
        for(int i=0;i<HitPointsCollider.Length;i++)
        {
			HitPointsCollider[i] = HitPointCollidersIn[i] as CALMEVIO_WeaponCollider;
			HitPoints[i]= HitPointsCollider[i].transform;
		}
        // Lengths are cached here, so LateUpdate keeps using these counts until GetWeapons runs
        // again.
        LinePointsLength = LinePoints.Length;
    	HitPointsLength  = HitPoints.Length;
		
	}

    public virtual void    LateUpdate (){
		for(int i=0;i<HitPointsLength;i++){
			
			if(HitPointsCollider[i]._ForceTime>0)
			{
				// Edges are applied in turn, each correction feeding the next, so the vertex order
				// matters.
				for(int b=1;b<LinePointsLength;b++){

					HitPoints[i].position  = LineSet(HitPoints[i].position ,LinePoints[b-1],LinePoints[b],HitPointsCollider[i].WeaponLength,i);
				}
				
				if(IfShut && LinePointsLength > 0)
				HitPoints[i].position  = LineSet(HitPoints[i].position , LinePoints[LinePointsLength-1],LinePoints[0],HitPointsCollider[i].WeaponLength,i);
			}
		}
	}



	/// <summary>
	/// Worked example: x=(0,0,0), y=(10,0,0), p=(5,3,1) and radius 2 give normal (5,0,0) and Dis 1
	/// &lt; 4, so the point moves to (5,3,2).
	/// </summary>
	public virtual  Vector3 LineSet (Vector3 p,Vector3 x ,Vector3 y,float radius ,int id){


		//x点 y点 是连线上的两个点
		
		//上面投影算法中 实际是先得到的连线外的 线外点在连线上的投影点（normal）
		//在这里 我们需要得到的是 投影点到连线外的点 ‘线垂点’ 这个向量 然后再判断 求出来的 向量是否小于半径
		//如果小于 则点在线上(线外) 使线外点在线上的投影 - 线外点 乘以 正常半径 + 线外点
		
		//！！！！所以终极算法就是 =  Vector3.Project(线垂点 - 线上一点, 另一点 -线上一点) + 线上一点 ；
		
		_p = new Vector3(p.x,0,p.z );
		
		normal = Vector3.Project(_p - y,x - y) + y;
		
		Dis = (normal - _p).sqrMagnitude;
		
		disX = (x - normal).sqrMagnitude;//投影点到X点的距离 不能大于 XY的相机 也就是线上做的点要大于线下可移动区域的边界
		disY = (y - normal).sqrMagnitude;//投影点到Y点的距离 不能大于 XY的相机 
		
		dis =  (x - y).sqrMagnitude;
		
		// Both endpoint distances below the edge length mean the projection lies strictly between
		// x and y, so extensions of an edge never push.
		if(Dis < radius*radius &&disX < dis && disY < dis)
		{
			
			//当碰撞发生的时候
			//通过运动反射计算点下一个即将放置的位置与障碍物碰撞并被反弹回上一个位置的方位
			Dir  =  (_p - normal);
			_p = Dir.normalized * radius + normal;
			Debug.DrawLine(normal,p,Color.blue);
			
			//事件
			OnEasyCollisionEnter(id,normal);
			if(Dis < 0.005f)
			     Debug.Log("OUT");
				
		}
		   // The original height is restored; only x and z are corrected.
		   Vector3  par = new Vector3(_p.x,p.y,_p.z);
		return par;
		
	}
	public virtual void OnEasyCollisionEnter(int id ,Vector3 pointNormal){
		
		HitPointsCollider[id].TurnOver(pointNormal);
	}
    public virtual void OnDrawGizmos() {
		Gizmos.color = Color.yellow; 
		
		if(LinePoints.Length>0)LinePoints[0].y = 0; 
		for(int i=1; i<LinePoints.Length; i++)
		{

			LinePoints[i].y=0;

			Gizmos.DrawLine(LinePoints[i-1],LinePoints[i]);
		}
		
		if(IfShut && LinePoints.Length >0)Gizmos.DrawLine(LinePoints[LinePoints.Length-1],LinePoints[0]);
    }

}
