using UnityEngine;

/// <summary>
/// Script that makes it easier to attach prefabs to skeletons without worrying about rotation.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Slot number that this game object represents.
	/// </summary>

	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Change the attachment to the specified prefab object.
	/// </summary>

	public GameObject Attach(GameObject prefab)
	{
		// Passing the same prefab again keeps the existing child, while passing null removes the
		// current one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;

				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform c = mChild.transform;

				// Local transforms are reset after parenting so the model sits exactly on this
				// point whatever the prefab's own position, rotation or scale.
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
