/*
 * Builds one mesh of skid strips from road contact points passed in by callers. AddSkidMark writes
 * a section into a ring of maxMarks slots and returns its running number. The caller passes that
 * number back as lastIndex to chain the next section into the same strip. LateUpdate rebuilds the
 * whole mesh, one quad per chained pair, only in frames where a mark was added, and fades the
 * older quads.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;

	public float groundOffset = 0.02f;

	public float minDistance = 0.1f;

	private int indexShift;

	/// <summary>
	/// Running count of sections ever added; its value modulo maxMarks is the next slot to
	/// overwrite.
	/// </summary>
	private int numMarks;

	private markSection[] skidmarks;

	private bool updated;

	public virtual void Awake()
	{
		skidmarks = new markSection[maxMarks];
		for (int i = 0; i < maxMarks; i++)
		{
			skidmarks[i] = new markSection();
		}
		MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		if (meshFilter.mesh == null)
		{
			meshFilter.mesh = new Mesh();
		}
	}

	public virtual int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		// Intensity above 1 is clamped. A negative intensity adds nothing and returns -1, which
		// ends the strip for a caller that passes it back.
		if (!(intensity <= 1f))
		{
			intensity = 1f;
		}
		if (intensity >= 0f)
		{
			markSection current = skidmarks[numMarks % maxMarks];
			// Lifted by groundOffset along the normal so the strip sits just above the surface.
			current.pos = pos + normal * groundOffset;
			current.normal = normal;
			current.intensity = intensity;
			current.lastIndex = lastIndex;
			if (lastIndex != -1)
			{
				markSection last = skidmarks[lastIndex % maxMarks];
				Vector3 dir = current.pos - last.pos;
				// Side direction, perpendicular to both travel and normal; the edges lie width/2
				// either way.
				Vector3 normalized = Vector3.Cross(dir, normal).normalized;
				current.posl = current.pos + normalized * width * 0.5f;
				current.posr = current.pos - normalized * width * 0.5f;
				current.tangent = new Vector4(normalized.x, normalized.y, normalized.z, 1f);
				// A section that began a strip had no direction of its own, so it takes this
				// tangent and edges placed around the current point.
				if (last.lastIndex == -1)
				{
					last.tangent = current.tangent;
					last.posl = current.pos + normalized * width * 0.5f;
					last.posr = current.pos - normalized * width * 0.5f;
				}
			}
			numMarks++;
			updated = true;
			return numMarks - 1;
		}
		return -1;
	}

	public virtual void LateUpdate()
	{
		if (!updated)
		{
			return;
		}
		updated = false;
		MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = meshFilter.mesh;
		// Clearing first lets the new arrays be shorter than the old ones.
		mesh.Clear();
		int count = 0;
		// The first pass only counts quads to size the arrays; the second fills them, reusing
		// count as the write cursor.
		for (int i = 0; i < numMarks && i < maxMarks; i++)
		{
			// A quad is kept only if its predecessor's number is above numMarks - maxMarks; with
			// maxMarks 1024 and numMarks 1500, that means 477 or later.
			if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks - maxMarks)
			{
				count++;
			}
		}
		Vector3[] vertices = new Vector3[count * 4];
		Vector3[] normals = new Vector3[count * 4];
		Vector4[] tangents = new Vector4[count * 4];
		Color[] colors = new Color[count * 4];
		Vector2[] uvs = new Vector2[count * 4];
		int[] triangles = new int[count * 6];
		count = 0;
		for (int j = 0; j < numMarks && j < maxMarks; j++)
		{
			if (skidmarks[j].lastIndex != -1 && skidmarks[j].lastIndex > numMarks - maxMarks)
			{
				markSection current = skidmarks[j];
				markSection last = skidmarks[current.lastIndex % maxMarks];
				vertices[count * 4] = last.posl;
				vertices[count * 4 + 1] = last.posr;
				vertices[count * 4 + 2] = current.posl;
				vertices[count * 4 + 3] = current.posr;
				normals[count * 4] = last.normal;
				normals[count * 4 + 1] = last.normal;
				normals[count * 4 + 2] = current.normal;
				normals[count * 4 + 3] = current.normal;
				tangents[count * 4] = last.tangent;
				tangents[count * 4 + 1] = last.tangent;
				tangents[count * 4 + 2] = current.tangent;
				tangents[count * 4 + 3] = current.tangent;
				// Alpha ramps from 0 at numMarks - maxMarks to 1 at the halfway mark; for numMarks
				// 1500, a predecessor of 732 gives 0.5.
				float fade = Mathf.InverseLerp(numMarks - maxMarks, numMarks - maxMarks / 2, current.lastIndex);
				colors[count * 4] = new Color(0f, 0f, 0f, last.intensity * fade);
				colors[count * 4 + 1] = new Color(0f, 0f, 0f, last.intensity * fade);
				colors[count * 4 + 2] = new Color(0f, 0f, 0f, current.intensity * fade);
				colors[count * 4 + 3] = new Color(0f, 0f, 0f, current.intensity * fade);
				uvs[count * 4] = new Vector2(0f, 0f);
				uvs[count * 4 + 1] = new Vector2(1f, 0f);
				uvs[count * 4 + 2] = new Vector2(0f, 1f);
				uvs[count * 4 + 3] = new Vector2(1f, 1f);
				// Triangles (0,2,1) and (2,3,1) of the quad; the index order sets which side faces
				// out.
				triangles[count * 6] = count * 4;
				triangles[count * 6 + 2] = count * 4 + 1;
				triangles[count * 6 + 1] = count * 4 + 2;
				triangles[count * 6 + 3] = count * 4 + 2;
				triangles[count * 6 + 5] = count * 4 + 1;
				triangles[count * 6 + 4] = count * 4 + 3;
				count++;
			}
		}
		// Vertices are set before triangles so the indices refer to vertices that exist.
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uvs;
	}

	public virtual void Main()
	{
	}
}
