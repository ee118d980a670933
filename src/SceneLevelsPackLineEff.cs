/*
 * Draws a LineRenderer through nine points wired in the inspector and scrolls a texture on a
 * separate line object. Start caches _goLine's MeshRenderer and calls Init. Init reads the points'
 * positions once and passes them to this object's LineRenderer, so points moved later are not
 * followed. Update shifts the main texture's x offset by Time.time * _fScrollSpeed every frame.
 */
using UnityEngine;

[System.Serializable]
public class LinePoints{
	public Transform _tPoint1;
	public Transform _tPoint2;
	public Transform	_tPoint3;
	public Transform _tPoint4;
	public Transform _tPoint5;
	public Transform _tPoint6;
	public Transform _tPoint7;
	public Transform _tPoint8;
	public Transform _tPoint9;
}

public class SceneLevelsPackLineEff : MonoBehaviour {
	
	public LinePoints _points;
	private Vector3[] _v3LinePoints;
	public GameObject _goLine;
	
	private MeshRenderer _renderer;
	/// <summary>
	/// Texture offset per second. Example: at 5 seconds the offset is -3.
	/// </summary>
	private float _fScrollSpeed = -0.6f;
	private LineRenderer _lineRenderer;
	
	
	void Start () {
		_renderer = _goLine.GetComponent<MeshRenderer>();
		Init();
	}
	
	void Update () {
	    float offset = Time.time * this._fScrollSpeed;
     	// Renderer.material gives this renderer its own material instance, so other objects
     	// sharing the material do not scroll.
     	_renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset,0));
	}
	
	public void Init(){
		initPoints();
		_lineRenderer = GetComponent<LineRenderer>();
		initLine();
	}
	
	private void initPoints(){
		// The array order, point 1 to point 9, is the order the line is drawn in.
		_v3LinePoints = new Vector3[9];
		/*Get points from levelscene*/
		_v3LinePoints[0] = _points._tPoint1.position;
		_v3LinePoints[1] = _points._tPoint2.position;
		_v3LinePoints[2] = _points._tPoint3.position;
		_v3LinePoints[3] = _points._tPoint4.position;
		_v3LinePoints[4] = _points._tPoint5.position;
		_v3LinePoints[5] = _points._tPoint6.position;
		_v3LinePoints[6] = _points._tPoint7.position;
		_v3LinePoints[7] = _points._tPoint8.position;
		_v3LinePoints[8] = _points._tPoint9.position;
	}
	
	private void initLine(){
		_lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		_lineRenderer.receiveShadows = false;
		_lineRenderer.SetWidth(0.7f,0.7f);
		_lineRenderer.useLightProbes = false;
		// The vertex count is set to the array length, 9, before the positions are assigned.
		_lineRenderer.SetVertexCount(_v3LinePoints.Length);
		_lineRenderer.SetPositions(_v3LinePoints);
		// With useWorldSpace false, the stored coordinates are read relative to this object's
		// transform.
		_lineRenderer.useWorldSpace = false;
	}
}
