/*
 * A clickable rectangle on a page that turns mouse events into events carrying its metadata
 * string. InitArea builds a sprite and a collider the same size as the given rect. Start then
 * subscribes to a mouse event source on the same object, and its callbacks raise OnAreaClick,
 * OnAreaOver or OnAreaExit. They also show or hide a translucent overlay, and they do all of this
 * only while CaptureEvents is true.
 */
using UnityEngine;
using System;
using EduUtils.Events;

public class ClickablePageArea : MonoBehaviour {
    
    public event Action<string> OnAreaClick;
    public event Action<string> OnAreaOver;
    public event Action OnAreaExit;

    public string Metadata
    {
        get { return _metadata; }
        private set { _metadata = value; }
    }

    [SerializeField][ReadOnly]
    private string _metadata;
    private SpriteRenderer _areaRenderer;
    private Vector4 _overlayColorVector = new Vector4(0.25f, 0.25f, 0.25f, 0.25f);

    public bool CaptureEvents=true;

    public void Start(){
		// The MouseEventSystem is added here, so OnBookAreaClick only receives events after Start
		// runs. The shared MouseEventProccessor flag is switched on for every area, not just this
		// one.
		gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnBookAreaClick;
		MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    public void InitArea(Rect rect, string metadata){
        Metadata = metadata;

        transform.position = rect.center;

        string layer = "layer5";

        var texture = Resources.Load<Texture2D>("Draw/rect");
        var pivot = new Vector2(0.5f, 0.5f);
        // The sprite's pixel size is the rect's size times 100, so at Unity's default of 100
        // pixels per unit it spans the rect in world units. For example, a 2×1 rect gives a
        // 200×100 pixel region, which is 2×1 units.
        var sprite = Sprite.Create(texture, new Rect(0,0,rect.width * 100,rect.height *100), pivot);

        _areaRenderer = gameObject.AddComponent<SpriteRenderer>();
        _areaRenderer.sprite = sprite;
        _areaRenderer.sortingLayerName = layer;
        // The colour starts fully transparent, so the area is invisible until ShowOverlay(true)
        // gives it the quarter-alpha grey.
        _areaRenderer.color = Vector4.zero;

        var box = gameObject.AddComponent<BoxCollider2D>();
        // The collider takes the sprite's local size, the rect's; transform scale applies to both
        // alike, so the hit area matches the drawn rect.
        box.size = new Vector2(rect.width, rect.height);
    }

	private void OnBookAreaClick(GameObject target, MouseEventType type){

		// OUT is the type treated as a completed click; OVER and EXIT drive hovering.
		if(type == MouseEventType.OUT)
		{
            if (CaptureEvents)
                if (OnAreaClick != null) OnAreaClick(Metadata);
		}
        else if (type == MouseEventType.OVER)
        {
            if(CaptureEvents)
            {
                if (OnAreaOver != null) OnAreaOver(Metadata);

                ShowOverlay(true);
            }
        }
        else if (type == MouseEventType.EXIT)
        {
            if (CaptureEvents)
            {
                if (OnAreaExit != null) OnAreaExit();

                ShowOverlay(false);
            }
        }
	}

    /// <summary>
    /// This needs InitArea to have run first, because that is where _areaRenderer is assigned.
    /// </summary>
    public void ShowOverlay(bool show)
    {
        _areaRenderer.color = show ? _overlayColorVector : Vector4.zero;
    }
}
