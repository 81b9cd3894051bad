/*
 * Keeps a material made from a sliced sprite shader on the attached SpriteRenderer and feeds it
 * the sprite's bounds and nine-slice border edges as texture coordinates from 0 to 1, plus the
 * local scale. Start and Update call d_SetShaderData, which reaches the renderer and material
 * through lazy getters; the material getter creates and assigns the material on first use.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class SlicedShaderProvide : MonoBehaviour {
	Material _d_material;
	private SpriteRenderer _d_Spriterender;

	public SlicedShaderProvide()
	{

	}

	[ContextMenu("Create Single Material")]
	void CreateSingleMaterial(){

		
		// The old material is destroyed first, so running the command again does not leave it
		// behind.
		DestroyImmediate(_d_material);
		d_Spriterender.sharedMaterial = new Material(Shader.Find("veldeTro/Sprites-Sliced"));
		_d_material = d_Spriterender.sharedMaterial;

	}

	// The material made here is this object's own; DestroyImmediate also works in edit mode.
	void OnDestroy()
	{
		DestroyImmediate(_d_material);
	}


	void Start()
	{
		d_SetShaderData();
	}

	void Update()
	{
		d_SetShaderData();

	}


	private Material d_material
	{
		get
		{
			
			if (d_Spriterender == null) 
			{
				_d_material = null;
				return null;
			}

			if (_d_material == null) 
			{	
				d_Spriterender.sharedMaterial = new Material(Shader.Find("veldeTro/Sprites-Sliced"));
				_d_material = d_Spriterender.sharedMaterial;
			}
			return _d_material;
		}
	}

	private SpriteRenderer d_Spriterender
	{
		get
		{
			if (_d_Spriterender == null) {
				_d_Spriterender = this.GetComponent<SpriteRenderer> ();
			}
			return _d_Spriterender;
		}
	}



	private void d_SetShaderData()
	{
		// Returning here, before d_material is read, means no material is created while no sprite
		// is set.
		if (d_Spriterender == null || d_Spriterender.sprite == null)
			return;
		
		

		// With textureRect.xMin 64 on a 256-wide texture, l is 0.25; an xMax of 128 gives r 0.5.
		float l = ( d_Spriterender.sprite.textureRect.xMin )/(d_Spriterender.sprite.texture.width);

		d_material.SetFloat("_ll", l );



		float r = ( d_Spriterender.sprite.textureRect.xMax)/(d_Spriterender.sprite.texture.width );

		d_material.SetFloat("_rl", r);


		float t = (d_Spriterender.sprite.textureRect.yMax)/(d_Spriterender.sprite.texture.height);
		d_material.SetFloat("_tl", t );


		float  b = ( d_Spriterender.sprite.textureRect.yMin)/(d_Spriterender.sprite.texture.height);
		d_material.SetFloat("_bl", b);

		// Border x, y, z and w are the left, bottom, right and top insets; a left border of 16
		// gives (64+16)/256 = 0.3125.
		float tl = (d_Spriterender.sprite.textureRect.xMin + d_Spriterender.sprite.border.x)/(d_Spriterender.sprite.texture.width );
		d_material.SetFloat("_l", tl );


		float tr = ((d_Spriterender.sprite.textureRect.xMax - d_Spriterender.sprite.border.z )) / (d_Spriterender.sprite.texture.width );
		d_material.SetFloat("_r", tr);

		float tt = ((d_Spriterender.sprite.textureRect.yMax - d_Spriterender.sprite.border.w)) / (d_Spriterender.sprite.texture.height );
		d_material.SetFloat("_t", tt );
		float tb = ((d_Spriterender.sprite.textureRect.yMin + d_Spriterender.sprite.border.y))/ (d_Spriterender.sprite.texture.height );
		d_material.SetFloat("_b", tb);



		// This is local scale only, so scale from parent objects is not included.
		d_material.SetFloat("_sx" , transform.localScale.x );
		d_material.SetFloat("_sy" , transform.localScale.y );
	}
}
