/*
 * Draws a ribbon trail behind two tip points fixed relative to the object's transform. Each
 * LateUpdate records the tips' world positions into short histories, PosL and PosR, that move on
 * once a tip travels LineLength. Line then smooths each history into Ban*Interval samples along
 * cubic Bezier segments, and PlaneMove writes those samples into a triangle-strip mesh built once
 * by CreatPlane. While Open is false and the object is still, the histories shift forward on a
 * timer until the trail collapses onto the tips. Start must run CreatPlane before LineReset,
 * because LineReset calls PlaneMove, which uses the mesh and VL.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("UrbanReignSystem/SpecialEffect/Weanpons/WeaponTrail")]  
[System.Serializable]
public class CALMEVIO_WeaponTrail:MonoBehaviour{
	

	Transform Self;
	MeshFilter mf;
	
	public bool Open=true;
	bool _Open;
	
	public bool ShowLine;
	public bool ShowEditor;
	
	public float LineLength=0.1F;
	/// <summary>
	/// Number of history points kept per tip. Line reads pos[1], so it needs at least 2.
	/// </summary>
	public int Ban=6;
	public int Interval=6;
	
	public float Times=3;
	public float LifeTime=0.01F;
	public Vector3 PointL;
	public Vector3 PosLTemp=Vector3.left;

	/// <summary>
	/// Raw tip history, newest point at index 0; Line smooths it into _PosL, which PlaneMove reads.
	/// </summary>
	Vector3[] PosL;
	PosDatas[] PosLDatas=new PosDatas[0];

	Vector3[] _PosL;
	public Vector3 PointR;
	public Vector3 PosRTemp=Vector3.right;
	Vector3[] PosR;
	PosDatas[] PosRDatas=new PosDatas[0];
	
	
	Vector3[] _PosR;
	
	/// <summary>
	/// Set once the last left sample reaches the left tip, meaning the trail has fully collapsed;
	/// opening the trail clears it.
	/// </summary>
	bool Over;
	
	float handleLength;
	
	/// <summary>
	/// Position from the previous frame, used to tell whether the object moved. While closed it is
	/// set to the current position first, so the shrink branch is always reached.
	/// </summary>
	Vector3 MainPos;
	
	float Ax;
	float Ay;
	float Az;
	
	float Bx;
	float By;
	float Bz;
	
	float Cx;
	float Cy;
	float Cz;
	
	 float t2;
	 float t3;
	
	float x;
	float y;
	float z;
	
	int Vn;
	int Va;
	int Vb;
	int Vc;
	
	Mesh NewMesh;
	
	Vector3[] vertices;
	int VL;
	int newVL;
	int[] tri;
	Vector3[] normals;
	
	Vector2[] uvs;
	
	float times;
	
	Matrix4x4 localSpaceTransform;
	
	
	/// <summary>
	/// step only changes when PlayTex crosses into a new LifeTime bucket; comparing it with
	/// lastStep makes the shrink happen once per bucket, not once per frame.
	/// </summary>
	int lastStep=-1;
	int step;
	
	public virtual void  Start (){
		
		
		Self=transform;

		//初始化
		mf=(MeshFilter)GetComponent(typeof(MeshFilter));
		
		PosL=new Vector3[Ban];
		PosR=new Vector3[Ban];
		PosLDatas=new PosDatas[Ban];
		PosRDatas=new PosDatas[Ban];
		for (int i=0;i<Ban;i++){
			PosL[i]=PointL;
			PosR[i]=PointR;
			PosLDatas[i]=new PosDatas();
			PosRDatas[i]=new PosDatas();
		}
		
		// CreatPlane sets VL and NewMesh, which the PlaneMove call inside LineReset needs.
		CreatPlane();
		
		//赋值   Ban*Interval(length)
		_PosL=new Vector3[Ban*Interval];
		_PosR=new Vector3[Ban*Interval];
		LineReset();
	}
	
	
	public virtual void  LateUpdate (){
		// Converts the local tip offsets into world space each frame.
		PointL=Self.rotation*PosLTemp+Self.position;
		PointR=Self.rotation*PosRTemp+Self.position;
		
		if(!Open)
			MainPos=Self.position;
		
		_PosL=Line(PosL,LineLength,PointL,ShowLine,Color.yellow,PosLDatas);
		_PosR=Line(PosR,LineLength,PointR,ShowLine,Color.yellow,PosRDatas);
		
		
		if(MainPos==Self.position){
			step=PlayTex(step,  LifeTime,  10);
			// Shifting every array by one slot copies each point over its successor, so index 0
			// spreads down the trail and the ribbon shortens step by step.
			if(!Over&&!Open&&lastStep!=step){
				LineMove(PosL);
				LineMove(PosR);
				LineMove(_PosL);
				LineMove(_PosR);
				PlaneMove();
			}
		}
		
		
		if(lastStep!=step)
			lastStep=step;
		
		if(MainPos!=Self.position)
			PlaneMove();
		
		
		MainPos=Self.position;
		
		
		// The last smoothed sample equals the tip only once every history point sits on the tip.
		if(_PosL[_PosL.Length-1]==PointL)
			Over=true;
		
		if(Open)
			Over=false;
		
		// _Open starts false while Open defaults to true, so the first frame also collapses every
		// point onto the current tips.
		if(_Open != Open)
		{
			LineReset();
			_Open = Open;
		}
		
		
	}
	
	//--------------------------------------------------------------------------------------------------
	
	public virtual Vector3[]  Line ( Vector3[] pos,   float length,   Vector3 root,   bool showLine,   Color color,   PosDatas[] posDatas) {
		   Vector3[] values=new Vector3[Ban*Interval];

			for (int i=0;i<pos.Length;i++){
				// A point closer than length to the one before it is replaced by root, so index 0
				// tracks the tip. When index 0 has moved at least length away from index 1, the
				// history shifts, keeping the old head as a fixed point.
				if(i>0)
					if((pos[i]-pos[i-1]).sqrMagnitude<length*length)
						pos[i-1]=root;
				
				if(i==0)
					if((pos[0]-pos[1]).sqrMagnitude>=length*length)
						LineMove(pos);
			}
			// Segment i runs from pos[i-1] to pos[i]. Segment 0 has equal end points and zero
			// handles, so all its Interval samples fall on pos[0]. Handles lie along the averaged
			// direction of the neighbouring points, and their length is the segment length times
			// LineLength*Times.
			for (int i=0;i<pos.Length;i++){

				if(i>0)
					handleLength=(pos[i]-pos[i-1]).magnitude*LineLength*Times;
				
				
				posDatas[i].p0=pos[i];
				posDatas[i].p1=Vector3.zero;
				posDatas[i].p2=Vector3.zero;
				posDatas[i].p3=pos[i];
				
				if(i>0)
					posDatas[i].p0=pos[i-1];
				if(i>1)
					posDatas[i].p1=-((pos[i-2]-pos[i-1]).normalized*handleLength+(pos[i-1]-pos[i]).normalized*handleLength)*0.5F;
				if(i>0&&i<pos.Length-1){
					posDatas[i].p2=-((pos[i+1]-pos[i]).normalized*handleLength+(pos[i]-pos[i-1]).normalized*handleLength)*0.5F;
				
				
					posDatas[i].p3=pos[i];
					}
				
				// Samples run at t = 0, 1/Interval and so on up to (Interval-1)/Interval, so a
				// segment's end point is the next segment's first sample.
				for (int j=0;j<Interval;j++){
					values[i*Interval+j]=GetPoint(j*1F/Interval,posDatas[i].p0,posDatas[i].p1,posDatas[i].p2,posDatas[i].p3);
					if(showLine&&i*Interval+j>0) Debug.DrawLine(values[i*Interval+j],values[i*Interval+j-1],color);
				}

			}
		
		return values;
	}
	
	/// <summary>
	/// Copies each element over the next from the back, dropping the last and leaving index 0
	/// duplicated at index 1.
	/// </summary>
	public virtual void  LineMove (Vector3[] pos){
		for (int i=pos.Length-1;i>0;i--){
			pos[i]=pos[i-1];
		}
	}
	
	public virtual void  LineReset (){
		
		for (int i=0;i<PosL.Length;i++){
			PosL[i]=PointL;
			PosR[i]=PointR;
				
		}
		
		for(int i=0;i<_PosL.Length;i++){
			_PosL[i]=PointL;
			_PosR[i]=PointR;
		}
		PlaneMove();
		
	}
	
	public virtual Vector3 GetPoint (float t,   Vector3 p0,   Vector3 p1,   Vector3 p2,   Vector3 p3) {
		SetConstant(p0,p1,p2,p3);
		t2=t*t;
		t3=t*t*t;
		x=Ax*t3+Bx*t2+Cx*t+p0.x;
		y=Ay*t3+By*t2+Cy*t+p0.y;
		z=Az*t3+Bz*t2+Cz*t+p0.z;
		return new Vector3(x,y,z);
	}
	/// <summary>
	/// Power-basis coefficients of a cubic Bezier whose control points are p0, p0+p1, p3+p2 and p3,
	/// so p1 and p2 are handle offsets. C reduces to 3*p1.
	/// </summary>
	public virtual void  SetConstant ( Vector3 p0,   Vector3 p1,   Vector3 p2,   Vector3 p3){
		Cx=3*(p0.x+p1.x-p0.x);
		Bx=3*(p3.x+p2.x-(p0.x+p1.x))-Cx;
		Ax=p3.x-p0.x-Cx-Bx;
		
		Cy=3*(p0.y+p1.y-p0.y);
		By=3*(p3.y+p2.y-(p0.y+p1.y))-Cy;
		Ay=p3.y-p0.y-Cy-By;
		
		Cz=3*(p0.z+p1.z-p0.z);
		Bz=3*(p3.z+p2.z-(p0.z+p1.z))-Cz;
		Az=p3.z-p0.z-Cz-Bz;

	}
	
	public virtual void  CreatPlane (){
	//--------------------------------------------------------------------	

		NewMesh =new Mesh();
		mf.mesh=NewMesh;
		
		//XYZ
		vertices=new Vector3[Ban*2*Interval];
		
		VL=vertices.Length;
		newVL=(VL-2)*3;
		tri=new int[newVL];
		// Builds a strip: triangle i joins vertices i, i+1 and i+2, with the order flipped on odd
		// i to keep one winding. For example, i=0 gives (2,0,1) and i=1 gives (3,2,1).
		for (int i=0;i<VL-2;i++){
			Vn=i*3;
			Va=(i%2)!=0?i:i+1;
			Vb=(i%2)!=0?i+1:i;
			Vc=i+2;
			tri[Vn]=Vc;
			tri[Vn+1]=Vb;
			tri[Vn+2]=Va;
		}

		
		//normals
		normals=new Vector3[VL];
		for (int i=0;i<VL;i++){
			normals[i]=Self.up;
		}
		
		
		//UVs
		uvs=new Vector2[VL];
		// Sample s gets u=(s-Interval)/((Ban-1)*Interval-1). With Ban=6 and Interval=6 the divisor
		// is 29, so sample 6 maps to 0, the last sample (35) maps to 1, and the collapsed first
		// segment gets negative u. Even vertices take v=1 and odd vertices v=0.
		times=1/((VL-(Ban+1)*Interval-1)*1F);
		
		for (int i=0;i<VL;i++){
			int p=0;
			int p2=0;
			if(i%2==0)
				p=i/2-Interval;
			else
				p2=(i-1)/2-Interval;
			
			if(i%2==0)
				uvs[VL-i-1]=new Vector2(p*times,0);
			else
				uvs[VL-i-1]=new Vector2(p2*times,1);

		}
		
		NewMesh.vertices=vertices;
		NewMesh.triangles=tri;
		NewMesh.normals=normals;
		NewMesh.uv=uvs;
		
	}
	
	/// <summary>
	/// Vertex k takes sample floor((VL-k-1)/2): odd k from the right history, even k from the left.
	/// The samples are converted to local space because the mesh is drawn with this object's
	/// transform.
	/// </summary>
	public virtual void  PlaneMove (){
		 localSpaceTransform=Self.worldToLocalMatrix;
	
		for (int i=0;i<VL;i++){
			for (int j=0;j<Ban*Interval;j++){
				vertices[i]=((i%2)!=0)?localSpaceTransform.MultiplyPoint(_PosR[(int)((VL-i-1)*0.5F)]):localSpaceTransform.MultiplyPoint(_PosL[(int)((VL-i-1)*0.5F)]);
			}
		}
		
		NewMesh.vertices=vertices;
	}
	
	/// <summary>
	/// Returns floor(Time.time/time) mod Length. With time 0.01 and Length 10, the value changes
	/// every hundredth of a second and cycles through 0 to 9.
	/// </summary>
	public virtual int PlayTex (   int i,   float time,   int Length) {
		i=(int)(Time.time/time);
		i%=(Length);
		return i;
	}
}
