/*
 * Renders a scene's background through its own perspective and orthographic cameras into their
 * target textures and shows the result on a plane. renderBG copies the caller's camera placement,
 * takes the plane depth for the requested layer and splits the clip range there; updateBG then
 * turns the cameras on for one frame. showBG and hiddenBG swap between the plane and the caller's
 * live cameras by toggling the plane and the caller's perspective camera and moving the ortho
 * camera's far plane. One instance survives scene loads and later copies destroy themselves.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RenderLayer{

    public enum eLayer    {
        TalkEvent,
        CutEvent,
        CameraMove,
        Num,
    }
    public RenderLayer.eLayer LayerType;
    /// <summary>
    /// Plane depth used when this layer is rendered.
    /// </summary>
    public float LayersPosZ = -156;
}

public class RenderBG : MonoBehaviour {
	
	const float ANDROID_PLANE_SIZE = 128;   // 防止每次都做一次计算换算
	const float ANDROID_ORTHO_SIZE = 640;
	
    private static RenderBG instance_ = null;
    public Camera perspectiveCamera = null;
    public Camera OrthoCamera = null;
    public GameObject RenderPlane = null;
    /// <summary>
    /// Searched in order by renderBG; the first matching entry wins, and with no match the plane
    /// keeps its current z.
    /// </summary>
    public RenderLayer[] Layers = new RenderLayer[(int)RenderLayer.eLayer.Num];

    void Awake()
    {
        if (instance_ == null)
        {
            instance_ = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Destroys the whole duplicate object, so the first instance stays the only one.
            Destroy(gameObject);
        }
    }

    public static RenderBG Instance
    {
        get
        {
            if (instance_ == null)
            {
                Debug.LogWarning("RenderBG Instance NULL");
            }
            return instance_;
        }
    }

    void Start()
    {
		OrthoCamera.orthographicSize = ANDROID_ORTHO_SIZE;
		RenderPlane.transform.localScale = new Vector3(ANDROID_PLANE_SIZE, ANDROID_PLANE_SIZE, ANDROID_PLANE_SIZE);
        // Everything starts hidden and inactive until a render or show call.
        RenderPlane.SetActiveRecursively(false);
        perspectiveCamera.gameObject.SetActiveRecursively(false);
        OrthoCamera.gameObject.SetActiveRecursively(false);
    }

	public IEnumerator renderBG(RenderLayer.eLayer layer, Camera ortho_camera, Camera pers_camera)
    {	
        if (pers_camera)
        {
            perspectiveCamera.transform.position = pers_camera.gameObject.transform.position;
            perspectiveCamera.transform.rotation = pers_camera.gameObject.transform.rotation;
            perspectiveCamera.backgroundColor = pers_camera.backgroundColor;
			
			var rate = PlatForm.getDeviceRate();
			
			if( rate == PlatForm.eAspectRate.Rate_4_3)
			{
				perspectiveCamera.fov = 63;
			}
			else if( rate == PlatForm.eAspectRate.Rate_16_9)
			{
				perspectiveCamera.fov = 72.5f;
			}
			else
			{
				perspectiveCamera.fov = 79.3f;
				// Only the fallback aspect branch also resets the ortho size.
				OrthoCamera.orthographicSize = ANDROID_ORTHO_SIZE;
			}						
			
            // With a 3D source the ortho camera clears to a solid colour first; without one it
            // draws over what its target already holds.
            OrthoCamera.clearFlags = CameraClearFlags.SolidColor;
        }
        else
        {
            OrthoCamera.clearFlags = CameraClearFlags.Nothing;
        }

        var layers_pos = RenderPlane.transform.position;

        foreach(RenderLayer data in Layers)
        {
            if (data.LayerType == layer)
            {
                layers_pos.z = data.LayersPosZ;
                break;
            }
        }
        RenderPlane.transform.position = layers_pos;
        OrthoCamera.transform.position = ortho_camera.transform.position;
        // One depth splits the range: the internal ortho camera starts at it and, while the plane
        // is shown, the caller's camera stops there. E.g. a camera at z -100 with the plane at z
        // -156 gives 100 - 156 + 0.5 = -55.5 for both.
        OrthoCamera.near = -ortho_camera.transform.position.z + layers_pos.z + .5f;
        if (RenderPlane.active)
        {
            ortho_camera.far = -ortho_camera.transform.position.z + layers_pos.z + .5f;
        }
        // Waits for the one-frame render before finishing.
        yield return EventPlayer.Instance.StartCoroutine(updateBG(pers_camera != null));
    }

    public void getTargetTexture(ref RenderTexture persTex, ref RenderTexture orthoTex)
    {
        // Either target may come back null if none was set.
        persTex = perspectiveCamera.targetTexture;
        orthoTex = OrthoCamera.targetTexture;
    }

	public void setTargetTexture(RenderTexture persTex, RenderTexture orthoTex)
	{
        // A null texture leaves that camera's current target in place.
        if (persTex)
        {
            perspectiveCamera.targetTexture = persTex;
        }

        if (orthoTex)
        {
            OrthoCamera.targetTexture = orthoTex;
        }
	}

	public IEnumerator updateBG(bool render_3d)
	{
        // 描画処理はFixedUpdateで実施されるので１フレームだけ表示してあげる。
        if (render_3d)
        {
            perspectiveCamera.gameObject.SetActiveRecursively(true);
        }
        OrthoCamera.gameObject.SetActiveRecursively(true);
        // Cameras stay on for exactly one frame, so the targets keep that single image afterwards.
        yield return null;
        if (render_3d)
        {
            perspectiveCamera.gameObject.SetActiveRecursively(false);
        }
        OrthoCamera.gameObject.SetActiveRecursively(false);
	}

    public Camera getPersCamera()
    {
        return perspectiveCamera;
    }

	public void showBG(Camera ortho_camera, Camera pers_camera)
	{
        if (pers_camera)
        {
            pers_camera.enabled = false;
        }
        // Same far-plane cut as renderBG, taken from the plane's current z.
        ortho_camera.far = -ortho_camera.transform.position.z + RenderPlane.transform.position.z + .5f;
        RenderPlane.SetActiveRecursively(true);
	}

	public void hiddenBG(Camera ortho_camera, Camera pers_camera)
	{
        if (pers_camera)
        {
            pers_camera.enabled = true;
        }
        RenderPlane.SetActiveRecursively(false);
        // The far plane goes back to a fixed 1000, not to any value it had before showBG.
        ortho_camera.far = 1000;
	}

	public bool isShow()
	{
		return RenderPlane.active;
	}
}
