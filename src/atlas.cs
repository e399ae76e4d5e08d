/*
 * Waits three seconds, then packs four textures into one atlas with 2-pixel padding and assigns it
 * to AtlasMaterial. Each renderer group's UV channel 0 is then remapped into its rect. Rects keeps
 * the order of the texture array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class atlas : MonoBehaviour
{
	public Texture2D FaceTex, HairTex, SkinTex, ClothTex;
	public Texture2D AtlasTex;
	public Material AtlasMaterial;
	public SkinnedMeshRenderer[] FaceMeshs, HairMeshs, SkinMeshs, ClothMeshs;

	public Rect[] Rects;

	public IEnumerator Start ()
	{
		AtlasTex = new Texture2D (2048, 2048);

		yield return new WaitForSeconds (3f);
		
		// The rects are normalized. With x = 0.5, y = 0, w = 0.5 and h = 0.5, uv (1,1) becomes
		// (1,0.5).
		Rects = AtlasTex.PackTextures (new Texture2D[] { FaceTex, HairTex, SkinTex, ClothTex }, 2);
		AtlasMaterial.mainTexture = AtlasTex;
		
		ApplyUVAndMaterial (FaceMeshs, Rects [0], AtlasMaterial);
		ApplyUVAndMaterial (HairMeshs, Rects [1], AtlasMaterial);
		ApplyUVAndMaterial (SkinMeshs, Rects [2], AtlasMaterial);
		ApplyUVAndMaterial (ClothMeshs, Rects [3], AtlasMaterial);
	}

	public void ApplyUVAndMaterial (SkinnedMeshRenderer[] meshs, Rect rect, Material atlasMaterial)
	{
		foreach (var mesh in meshs) {
			List<Vector2> uvs = new List<Vector2> ();

			// Copies the mesh, so the UV rewrite doesn't alter the asset that other renderers
			// share.
			mesh.sharedMesh = Instantiate (mesh.sharedMesh);

			mesh.sharedMesh.GetUVs (0, uvs);

			mesh.material = atlasMaterial;

			for (int i = 0; i < uvs.Count; i++) {
				uvs [i] = new Vector2 (uvs [i].x * rect.width + rect.x, uvs [i].y * rect.height + rect.y);

				mesh.sharedMesh.SetUVs (0, uvs);
			}
		}
	}
}
