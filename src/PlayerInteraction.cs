/*
 * Casts a short ray forward from the camera each frame against the interactable layer. A hit
 * switches the aim sprite and sets LookAtInteractiveObject. If an interaction was requested since
 * the last frame, it then calls Interact on the hit object. IsInteract is a one-frame request: the
 * interact button sets it and each Update clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerInteraction : MonoBehaviour {

	[SerializeField] private LayerMask interactableLayer;
	[SerializeField] private Image aim;
	[SerializeField] private Sprite aimDefault;
	[SerializeField] private Sprite aimInteract;
    [SerializeField] private float rayLength = 2f;

    private bool lookAtInteractiveObject;

	public bool LookAtInteractiveObject
	{
		get
		{
			return lookAtInteractiveObject;
		}
	}

	public bool IsInteract
	{
		get;
		set;
	}

    Camera cam;
    
	private void Awake()
	{
        cam = GetComponent<Camera>();
	}

	// Use this for initialization
	private void Start () 
	{
		if(UIManager.Instance)
		{
			// The aim image comes from UIManager when it exists, replacing the serialized one.
			aim = UIManager.Instance.Aim;
			aim.gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	private void Update () 
	{
		Interaction(IsInteract);
		IsInteract = false;
	}
	
	public void Interaction(bool isInteract)
	{
		RaycastHit hit;

		Ray ray = new Ray(cam.transform.position, transform.forward);

		if(Physics.Raycast(ray, out hit, rayLength, interactableLayer))
		{
			

			// While the pointer is over UI, the method returns early and keeps last frame's flag
			// and aim sprite.
			if(EventSystem.current.IsPointerOverGameObject())
			{
				return;
			}

			lookAtInteractiveObject = true;
			aim.sprite = aimInteract;

			if(isInteract)
			{
				// The component is read from the collider that was hit, so it must sit on that
				// collider's object.
				InteractableObject interactable = hit.collider.GetComponent<InteractableObject>();
				if(interactable != null)
				{
					interactable.Interact();
				}
				else
				{
					Debug.LogError("IInteractable component is missing!");
				}
			}
		}
		else
		{
			lookAtInteractiveObject = false;
			if(aim)
			{
				aim.sprite = aimDefault;
			}
		}
	}
}
