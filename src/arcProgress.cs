/*
 * Draws a half-circle progress indicator by reshaping the progress sprite's mesh. Awake turns the
 * quad into five vertices fanned around vertex 0. SetProgress moves the free vertices to the tip
 * of a vector rotated by progress times pi. It then recomputes UVs from the vertex positions, so
 * the texture stays fixed while coverage grows. Show and Hide switch the three renderers together.
 */
using UnityEngine;
using CustomUtil;

public class arcProgress : MonoBehaviour
{
	public tk2dSprite progrSpr;
	public tk2dSprite iconSpr;

	float width;
	float height;
	float hWidth;

	float atlasW;
	float atlasH;
	float uvX0;
	float uvY0;

	bool flipped;

	tk2dSprite bg;
	Mesh mesh;

	float angle;
	Vector2 rot;

	public void SetProgress(float prcnt)
	{
		if (prcnt < 0f)
		{
			prcnt = 0f;
		}
		else if (prcnt > 1f)
		{
			prcnt = 1f;
		}

		// The thresholds are about 0.205 and 0.795. Below the first only one fan triangle has
		// area; above the second all three do.
		float part2 = 0.615f / 3;
		float part7 = 1f - part2;

		// 0 to 1 maps to 0 to pi; at 0.5 the edge points straight down.
		angle = Mathf.PI * prcnt;
		// The start vector points left, 8 units past the half width, so the rotated tip reaches
		// beyond the quad edge.
		Vector2 zeroRot = new Vector2(-hWidth - 8, 0);

		rot = zeroRot.Rotate(angle);

		Vector3[] v = mesh.vertices;
		Vector2[] uv = mesh.uv;

		v[0] = new Vector3(hWidth, height, 0);
		v[1] = new Vector3(0, height, 0);

		if (prcnt > part2)
		{
			v[2] = new Vector3(0, 0, 0);

			if (prcnt > part7)
			{
				v[3] = new Vector3(width, 0, 0);
				v[4] = new Vector3(rot.x + hWidth, height + rot.y, 0);
			}
			else
			{
				v[3] = new Vector3(rot.x + hWidth, height + rot.y, 0);
				// Unused vertices collapse onto the tip, giving their triangles zero area.
				v[4] = v[3];
			}
		}
		else
		{
			v[2] = new Vector3(rot.x + hWidth, height + rot.y, 0);
			v[3] = v[2];
			v[4] = v[2];
		}

		// For flipped atlas sprites, vertex y feeds u and vertex x feeds v.
		if (flipped)
		{
			for (int i = 0; i < uv.Length; i++)
			{
				uv[i] = new Vector2(uvX0 + v[i].y / atlasW, uvY0 + v[i].x / atlasH);
			}
		}
		else
		{
			for (int i = 0; i < uv.Length; i++)
			{
				uv[i] = new Vector2(uvX0 + v[i].x / atlasW, uvY0 + v[i].y / atlasH);
			}
		}

		mesh.vertices = v;
		mesh.uv = uv;
	}

	public void Show(int siIcon)
	{
		bg.renderer.enabled = true;
		progrSpr.renderer.enabled = true;
		iconSpr.renderer.enabled = true;

		iconSpr.spriteId = siIcon;
	}

	public void Hide()
	{
		bg.renderer.enabled = false;
		progrSpr.renderer.enabled = false;
		iconSpr.renderer.enabled = false;
	}

	void Awake()
	{
		bg = GetComponent<tk2dSprite>();
		progrSpr.SortingOrder = 2;
		mesh = progrSpr.mesh;

		atlasW = progrSpr.Collection.textures[0].width;
		atlasH = progrSpr.Collection.textures[0].height;
		flipped = progrSpr.GetCurrentSpriteDef().flipped != tk2dSpriteDefinition.FlipMode.None;
		width = mesh.vertices[1].x - mesh.vertices[0].x;
		height = mesh.vertices[2].y - mesh.vertices[0].y;
		uvX0 = mesh.uv[0].x;
		uvY0 = mesh.uv[0].y;
		hWidth = width / 2;
		// Copying into five-element arrays keeps the four existing vertices, UVs and colours and
		// adds one slot.
		Vector3[] vert = new Vector3[5];
		mesh.vertices.CopyTo(vert, 0);
		mesh.vertices = vert;

		Vector2[] uvs = new Vector2[5];
		mesh.uv.CopyTo(uvs, 0);
		mesh.uv = uvs;

		Color[] cols = new Color[5];
		mesh.colors.CopyTo(cols, 0);
		mesh.colors = cols;

		int[] trngls = new int[9]{
			0, 2, 1,
			0, 3, 2,
			0, 4, 3 };
		mesh.triangles = trngls;

		Hide();
		SetProgress(0f);
	}

	void Start()
	{
		transform.position = new Vector3(
			Mathf.Round(transform.position.x),
			Mathf.Round(transform.position.y),
			5f);
		progrSpr.transform.position = new Vector3(
			Mathf.Round(progrSpr.transform.position.x - hWidth),
			Mathf.Round(progrSpr.transform.position.y - 28),
			4.9f);
	}
}
