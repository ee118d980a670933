using UnityEngine;
using System;

public enum eType {EMPTY}

/// <summary>
/// Inspector references for every layer a preview tile can show, plus the tile sprite prefix and
/// the active and inactive tints.
/// </summary>
[Serializable]
public class QuickViewComponents {

	public GameObject		_goSprTile					= null;
	public GameObject		_goSprBlock					= null;
	public GameObject		_goSprFishka				= null;
	public GameObject		_goSprRope1					= null;
	public GameObject		_goSprRope2					= null;
	public GameObject		_goSprWhirpool				= null;
	public GameObject		_goSprWhirpool2				= null;
	public GameObject		_goSprIce					= null;
	//Tile Sprite name
	public string			_sSpriteName				= string.Empty;
	//Colors for active/inactive states
	public Color			_cActive;
	public Color			_cInactive;
}

/// <summary>
/// One cell of a level preview. It stacks tile, block, piece, ropes, whirlpool and ice sprites,
/// each toggled by its own MeshRenderer.
/// </summary>
public class QuickViewComponent : MonoBehaviour {

	public eType				_eType;
	public QuickViewComponents 	_components;	
	
	private bool				_bIamActive;

	/// <summary>
	/// _iType is never assigned here, so GetElementType returns 0.
	/// </summary>
	private int					_iType;
	//Father - is a controller...
	private QuickViewController _scrQuickView;
	
	//Tile's sprite tk2d component
	private tk2dSprite			_tk2dSprTile;
	private tk2dSprite			_tk2dSprFishka;
	private tk2dSprite			_tk2dSprBlock;
	private tk2dSprite			_tk2dSprRope1;
	private tk2dSprite			_tk2dSprRope2;
	private tk2dSprite			_tk2dSprWhirpool;
	private tk2dSprite			_tk2dSprWhirpool2;
	private tk2dSprite			_tk2dSprIce;
	
	//MeshRenderer for switching on/off tile visible state
	private BoxCollider			_collider;
	private MeshRenderer 		_meshTileRenderer;
	private MeshRenderer 		_meshFishRenderer;
	private MeshRenderer 		_meshBlockRenderer;
	private MeshRenderer 		_meshRope1Renderer;
	private MeshRenderer 		_meshRope2Renderer;
	private MeshRenderer 		_meshWhirpoolRenderer;
	private MeshRenderer 		_meshWhirpool2Renderer;
	private MeshRenderer		_meshIceRender;	


	//Resources init | Called by the controller
	public virtual void Create(QuickViewController _view) {
		
		//Save data from controller
		_scrQuickView = _view;
		//Mark - Tile is active by default
		_bIamActive = true;
		//Init resources for tile
		initComponents();
		//Set color to tile - active color
		SetColor(_components._cActive);
	}

	//Init tile's resources
	private void initComponents() {
		// Every layer object must have both a tk2dSprite and a MeshRenderer, or later show and
		// hide calls fail on null.
		_tk2dSprTile 				= _components._goSprTile.GetComponent<tk2dSprite>();	
		_tk2dSprFishka				= _components._goSprFishka.GetComponent<tk2dSprite>();	
		_tk2dSprBlock				= _components._goSprBlock.GetComponent<tk2dSprite>();	
		_tk2dSprRope1				= _components._goSprRope1.GetComponent<tk2dSprite>();	
		_tk2dSprRope2				= _components._goSprRope2.GetComponent<tk2dSprite>();	
		_tk2dSprWhirpool			= _components._goSprWhirpool.GetComponent<tk2dSprite>();	
		_tk2dSprWhirpool2			= _components._goSprWhirpool2.GetComponent<tk2dSprite>();
		_tk2dSprIce					= _components._goSprIce.GetComponent<tk2dSprite>();	
				
		_meshTileRenderer 			= _components._goSprTile.GetComponent<MeshRenderer>();
		_meshFishRenderer 			= _components._goSprFishka.GetComponent<MeshRenderer>();
		_meshBlockRenderer 			= _components._goSprBlock.GetComponent<MeshRenderer>();
		_meshRope1Renderer 			= _components._goSprRope1.GetComponent<MeshRenderer>();
		_meshRope2Renderer 			= _components._goSprRope2.GetComponent<MeshRenderer>();
		_meshWhirpoolRenderer 		= _components._goSprWhirpool.GetComponent<MeshRenderer>();
		_meshWhirpool2Renderer 		= _components._goSprWhirpool2.GetComponent<MeshRenderer>();
		_meshIceRender				= _components._goSprIce.GetComponent<MeshRenderer>();
	}

	/// <summary>
	/// Toggles the tile; the eType argument is ignored and only _itype is used when re-showing.
	/// </summary>
	public void Selecet(eType _etype, int _itype) {
		//If tile is selected - unselect it, if not - select it
		if(_bIamActive) {
			Hide();
		} else {
			Show(_itype);
		}
	}
	
	//Show tile
	public virtual bool Show(int _itype, bool _bOffRenderer = false) {
		_bIamActive = true;		
		//If tile-sprite has the Empty-Sprite-type - make it colored by active-color
		if(_eType == eType.EMPTY) {
			SetEnableCollider();
			SetEnableRenderer();
			SetColor(_components._cActive);			
		} else {
			SetEnableCollider();
			SetSpriteByName(GetSpriteName() + _itype.ToString());
			SetEnableRenderer();
			//And finally - set renderer's state - "Here I am!"
			
		}
			
		return true;
	}
	
	/// <summary>
	/// Type 1 maps to frame 2 and type 3 to frame 0. Other values keep the previous frame but still
	/// turn the block on.
	/// </summary>
	public void ShowBlock(int _iType) {
		if(_iType == 1) {
			_tk2dSprBlock.SetSprite("SPR_blocks/2");
		} else if (_iType == 2) {
			_tk2dSprBlock.SetSprite("SPR_blocks/1");			
		} else if (_iType == 3) {
			_tk2dSprBlock.SetSprite("SPR_blocks/0");						
		}
		_meshBlockRenderer.enabled 		= true;
	}
	
	public void ShowWhirpool() {
		_meshWhirpool2Renderer.enabled 	= true;
		_meshWhirpoolRenderer.enabled 	= true;
	}
	
	/// <summary>
	/// Extra 1 adds ropes, and 2 to 4 add ice levels 1 to 3; the extra and bonus layers are
	/// independent.
	/// </summary>
	public void ShowJewel(int _iBonus, int _iExtra) {
		
		if(_iExtra == 1) {
			ShowRope();	
		} else if (_iExtra == 2) {
			ShowIce(1);
		} else if (_iExtra == 3) {
			ShowIce(2);
		} else if (_iExtra == 4) {
			ShowIce(3);
		}	

		// Extra 6 overrides any bonus. Random frames 0..6 make repeated previews differ for the
		// same level.
		if(_iExtra == 6) {
			_tk2dSprFishka.SetSprite("IMG_seastar");
		} else if (_iBonus == 4) {
			_tk2dSprFishka.SetSprite("IMG_pearl");
		} else if (_iBonus == 5) {
			_tk2dSprFishka.SetSprite("SPR_flacons/" + UnityEngine.Random.Range(0,7));			
		} else if (_iBonus == 7) {
			_tk2dSprFishka.SetSprite("IMG_hradpieskovy");
		} else if (_iBonus == 1) {
			_tk2dSprFishka.SetSprite("SPR_bombsAround/" + UnityEngine.Random.Range(0,7));
		} else if (_iBonus == 2) {
			_tk2dSprFishka.SetSprite("SPR_bombsCross/" + UnityEngine.Random.Range(0,7));
		} else if (_iBonus == 3) {
			_tk2dSprFishka.SetSprite("IMG_bombsSpectrum");
		} else {
			_tk2dSprFishka.SetSprite("SPR_characters/" + UnityEngine.Random.Range(0,7));
		}
		
		_meshFishRenderer.enabled		= true;
	}
	
	/// <summary>
	/// Out-of-range types keep the previous ice frame but still show it.
	/// </summary>
	public void ShowIce(int _iType) {
		if(_iType == 1) {
			_tk2dSprIce.SetSprite("SPR_iceblocks/0");													
		} else if (_iType == 2) {
			_tk2dSprIce.SetSprite("SPR_iceblocks/1");						
		} else if (_iType == 3) {
			_tk2dSprIce.SetSprite("SPR_iceblocks/2");						
		}
		_meshIceRender.enabled		= true;
	}
	
	public void ShowRope() {
		_meshRope1Renderer.enabled		= true;
		_meshRope2Renderer.enabled		= true;
	}
	//Hide tile
	public virtual void Hide(bool _bOffRenderer = false) {
		//Set visible-state
		_bIamActive = false;
		//If tile has an Empty-Type - just make it colored by inactive-color
		if(_eType == eType.EMPTY) {
			SetColor(_components._cInactive);
			if(_bOffRenderer) {
				SetDisableRenderer();
				SetDisableCollider();
			}
		} else {
			//Save it - disable renderer
			SetDisableRenderer();
			SetDisableCollider();
		}
	}
	

	//Set custom posiiton 
	public void SetPosition(Vector3 _v3NewPosition) {
		transform.position = _v3NewPosition;
	}
	//Set custom tile sprite by its name
	public void SetSpriteByName(string _sName) { 
		_tk2dSprTile.SetSprite(_sName);
	}
	//Set custom tile sprite by its ID 
	public void SetSpriteById(int _iID) {
		_tk2dSprTile.SetSprite(_iID);
	}
	//Set custom color
	public void SetColor(Color _cNewColor) {
		_tk2dSprTile.color = _cNewColor;
	}
	//Get tile's collider 
	public BoxCollider GetCollider() {
		return _collider;
	}
	//Enable tile's collider 	
	public void SetEnableCollider() {
	}
	//Disable tile's collider 
	public void SetDisableCollider() {
	}
	//Set tile's collider state | Enable/disable 
	public void SetCollider(bool _bEnable) {
	}
	//Enable renderer 
	public void SetEnableRenderer() {
		if(GetRenderer().enabled) {
		  	return;
		}
		GetRenderer().enabled = true;
	}
	//Disable renderer
	public void SetDisableRenderer() {    
		// The early return depends on the tile renderer. If it is already off, overlay layers
		// turned on later stay visible.
		if(!GetRenderer().enabled) {
           return;
		}
		// Hiding the base tile also clears every overlay layer, which the Show methods turn on one
		// at a time.
		GetRenderer().enabled = false;	
		_meshBlockRenderer.enabled = false;
		_meshFishRenderer.enabled = false;
		_meshIceRender.enabled = false;
		_meshRope1Renderer.enabled = false;
		_meshRope2Renderer.enabled = false;
		_meshWhirpool2Renderer.enabled = false;
		_meshWhirpoolRenderer.enabled = false;				
	}
	//Set renderer state | Enable/disable
	public void SetRenderer(bool _bEnable) { 
		GetRenderer().enabled = _bEnable;
	}
	//Get tile's renderer
	public MeshRenderer GetRenderer() {
		return _meshTileRenderer;
	}
	//Get tile object's name
	public string GetObjectName() {
		return name;
	}
	//Get tile sprite's name
	public string GetSpriteName() {
		return _components._sSpriteName;		
	}
	//Get tile type
	public int GetElementType() {
		return _iType;
	}

}
