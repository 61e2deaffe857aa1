using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesignerToolTests : HostTest
{
	// J37: GetBone builds the grid from the root bones; free bones fall and swing while the top row stays; a collider pushes points out.
	[Fact]
	public void ClothBonesFallSwingAndKeepOutOfColliders()
	{
		RealTimeCloth cloth = null;
		Transform[,] bones = new Transform[2, 3];
		RealTimeClothCollider ball = null;
		UnityHost.Build(() =>
		{
			cloth = Make<RealTimeCloth>("Cape");
			cloth.RootBones = new Transform[2];
			for (int i = 0; i < 2; i++)
				for (int v = 0; v < 3; v++)
				{
					bones[i, v] = Make("Bone" + i + v, v == 0 ? cloth.transform : bones[i, v - 1]).transform;
					bones[i, v].position = new Vector3(i * 0.2f, -v * 0.2f, 0);
				}
			cloth.RootBones = new[] { bones[0, 0], bones[1, 0] };
			UnityHost.CallEditorMethod(cloth, "GetBone");
			cloth.HorizontalBones[0].clothBones[0].Static = cloth.HorizontalBones[1].clothBones[0].Static = true;
			ball = Make<RealTimeClothCollider>("Ball");
			ball.transform.position = new Vector3(0.25f, -0.5f, 0);
			ball.radius = 0.1f;
			ball.height = 0.2f;
			cloth.colliders = new[] { ball };
			cloth.collidersO = new[] { ball.transform };
		});
		Assert.Equal(3, cloth.HorizontalBones[1].clothBonesLength);
		Assert.Equal(bones[1, 1], cloth.HorizontalBones[1].clothBones[2].Up);
		Assert.Equal(bones[0, 2], cloth.HorizontalBones[1].clothBones[2].Left);
		UnityHost.Frame(30);
		Assert.Equal(new Vector3(0.2f, 0, 0), bones[1, 0].position);
		Assert.True(bones[0, 2].position.y < -0.45f, bones[0, 2].position.ToString());
		Assert.True(bones[1, 2].position.x < 0.17f, "pushed out to " + bones[1, 2].position.x);

		cloth.transform.position = Vector3.right;
		UnityHost.Frame();
		Assert.Equal(new Vector3(1f, 0, 0), bones[0, 0].position);
		Assert.True(bones[0, 2].position.x < 0.9f, bones[0, 2].position.ToString());
		NoScriptErrors();
	}

	// J38: the trail strip gets its mesh; swinging while open spreads it, closed and still it collapses onto the blade.
	[Fact]
	public void WeaponTrailSpreadsWhileSwungAndCollapsesWhenClosed()
	{
		var trail = Make<CALMEVIO_WeaponTrail>("Blade");
		UnityHost.Frame();
		var mesh = trail.GetComponent<MeshFilter>().mesh;
		Assert.Equal(72, mesh.vertices.Length);
		Assert.Equal(70 * 3, mesh.triangles.Length);

		for (int f = 1; f <= 10; f++)
		{
			trail.transform.position = new Vector3(0, f * 0.1f, 0);
			UnityHost.Frame();
		}
		var spread = mesh.vertices;
		Assert.True(spread[0].y < -0.5f, string.Join(" ", spread));

		trail.Open = false;
		UnityHost.Frame(120);
		foreach (var v in mesh.vertices) Assert.Equal(1f, Mathf.Abs(v.x) + Mathf.Abs(v.y), 3);
		NoScriptErrors();
	}
}
