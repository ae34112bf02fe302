/*
 * Builds a flat four-vertex, two-triangle quad mesh in Awake on its own GameObject, adding a
 * MeshFilter and MeshRenderer when either is missing. Subclasses set width, height and
 * CurrentHeightUnit before calling base.Awake, because the vertices are computed from those fields
 * once and are not rebuilt later. SetMaterial only takes effect after Awake has cached the
 * renderer.
 */
using UnityEngine;
public class BasicQuad : MonoBehaviour
{
    /// <summary>
    /// Picks the plane the quad lies in: centred on the origin in the XY plane, or in the XZ plane
    /// running from z = 0 to z = height.
    /// </summary>
    protected enum HeightUnit
    {
        HU_YHeight,
        HU_ZHeight
    }

    protected HeightUnit CurrentHeightUnit = HeightUnit.HU_YHeight;
    protected float width = 4.0f;
    protected float height = 4.0f;

    protected MeshRenderer MeshRendererPointer;

    protected virtual void Awake()
    {
        if (GetComponent<MeshFilter>() == null)
        {
            gameObject.AddComponent<MeshFilter>();
        }
        MeshFilter pMf = GetComponent<MeshFilter>();

        if (GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
        MeshRendererPointer = GetComponent<MeshRenderer>();
        MeshRendererPointer.castShadows = false;
        MeshRendererPointer.receiveShadows = false;

        Mesh pMesh = new Mesh();
        pMf.mesh = pMesh;

        Vector3[] verts = new Vector3[4];

        // With the 4 by 4 defaults and the Y unit, the corners run from (-2,-2,0) to (2,2,0); with
        // the Z unit they run from (-2,0,0) to (2,0,4).
        if (CurrentHeightUnit == HeightUnit.HU_YHeight)
        {
            verts[0] = new Vector3(-width / 2f, -height / 2f, 0f);
            verts[1] = new Vector3(width / 2f, -height / 2f, 0f);
            verts[2] = new Vector3(-width / 2f, height / 2, 0f);
            verts[3] = new Vector3(width / 2f, height / 2f, 0f);
        }
        else
        {
            verts[0] = new Vector3(-width / 2f, 0f, 0f);
            verts[1] = new Vector3(width / 2f, 0f, 0f);
            verts[2] = new Vector3(-width / 2f, 0f, height);
            verts[3] = new Vector3(width / 2f, 0f, height);
        }

        pMesh.vertices = verts;

        int[] tris = new int[6];

        // Triangles 0-2-1 and 2-3-1 share the edge from vertex 2 to vertex 1, and their winding
        // makes the front face point toward -Z, which matches the normals below.
        tris[0] = 0;
        tris[1] = 2;
        tris[2] = 1;

        tris[3] = 2;
        tris[4] = 3;
        tris[5] = 1;

        pMesh.triangles = tris;

        Vector3[] norms = new Vector3[4];
        norms[0] = -Vector3.forward;
        norms[1] = -Vector3.forward;
        norms[2] = -Vector3.forward;
        norms[3] = -Vector3.forward;
        pMesh.normals = norms;

        // UV (0,0) sits on vertex 0 and (1,1) on vertex 3, so a texture spans the whole quad
        // without flipping.
        Vector2[] uvs = new Vector2[4];

        uvs[0] = new Vector2(0f, 0f);
        uvs[1] = new Vector2(1f, 0f);
        uvs[2] = new Vector2(0f, 1f);
        uvs[3] = new Vector2(1f, 1f);

        pMesh.uv = uvs;
    }

    public virtual void SetMaterial(Material NewFlareMaterial)
    {
        // The renderer stays null until Awake runs, so a material passed in earlier is dropped.
        if (MeshRendererPointer != null)
        {
            MeshRendererPointer.sharedMaterial = NewFlareMaterial;
        }
    }
}
