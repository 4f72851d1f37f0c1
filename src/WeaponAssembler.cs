/*
 * Builds a weapon from a WeaponConfig. It instantiates a WeaponSegment and one prefab per
 * configured part, looked up by part type in the GameController's parts table. The first part
 * becomes the root; every other part is placed by its offset from the first and rigidly locked to
 * the root with its own ConfigurableJoint. It finally stores all parts on the segment and links
 * each part back to it.
 */
using System;
using UnityScript.Lang;
[System.Serializable]
public class WeaponAssembler : UnityEngine.MonoBehaviour {
	public WeaponSegment segmentPrefab;
	private GameController control;

	public virtual void Awake() {
		// The GameController must sit on this same object; CreateWeapon reads its parts table.
		control = ((GameController)this.GetComponent(typeof(GameController)));
	}

	public virtual void Start() {

	}

	public virtual void Update() {

	}

	public virtual WeaponSegment CreateWeapon(WeaponConfig weapon, UnityEngine.Vector3 pos) {
		WeaponSegment weaponObj = ((WeaponSegment)UnityEngine.Object.Instantiate(this.segmentPrefab, pos, UnityEngine.Quaternion.identity));
		WeaponPartInfo[] prefabs = control.parts.parts;
		UnityScript.Lang.Array partList = new UnityScript.Lang.Array();
		WeaponPartConfig prevPart = null;
		for (int i = 0; i < weapon.parts.Count; i++) {
			WeaponPartConfig part = weapon.parts[i];
			// part.type is used directly as an index into the prefab table, so it must lie within
			// its bounds.
			WeaponPart partObj = ((WeaponPart)UnityEngine.Object.Instantiate(prefabs[part.type].prefab));
			partList.Push(partObj);
			// prevPart is assigned only here, so every later offset is measured from the first
			// part's pos. The root keeps its prefab rotation and gets no abilityButton.
			if (i == 0) {
				prevPart = part;
				weaponObj.rootPart = partObj;
				partObj.transform.position = pos;
			} else {
				// E.g. first part at (2,3), this one at (3,3): cPos is (1,0), so the part sits 1
				// unit along the root's local x.
				UnityEngine.Vector2 cPos = part.pos - prevPart.pos;
				partObj.transform.position = weaponObj.rootPart.transform.TransformPoint(new UnityEngine.Vector3(cPos.x, cPos.y, 0f));
				// Rotation is set in world space about z, negated, and does not include the root's
				// rotation.
				partObj.transform.rotation = UnityEngine.Quaternion.Euler(0f, 0f, -part.rotation);
				partObj.abilityButton = part.abilityButton;
				// Each child gets its own joint on the root, so n parts leave n-1 joints there;
				// each part prefab needs a Rigidbody.
				UnityEngine.ConfigurableJoint joint = ((UnityEngine.ConfigurableJoint)weaponObj.rootPart.gameObject.AddComponent(typeof(UnityEngine.ConfigurableJoint)));
				joint.connectedBody = partObj.rigidbody;
				joint.xMotion = UnityEngine.ConfigurableJointMotion.Locked;
				joint.yMotion = UnityEngine.ConfigurableJointMotion.Locked;
				joint.zMotion = UnityEngine.ConfigurableJointMotion.Locked;
				joint.angularXMotion = UnityEngine.ConfigurableJointMotion.Locked;
				joint.angularYMotion = UnityEngine.ConfigurableJointMotion.Locked;
				joint.angularZMotion = UnityEngine.ConfigurableJointMotion.Locked;
				// Projection snaps a child back once its error exceeds 0.05 in distance or angle.
				joint.projectionMode = UnityEngine.JointProjectionMode.PositionAndRotation;
				joint.projectionAngle = 0.05f;
				joint.projectionDistance = 0.05f;
				// JointDrive is a struct, so each drive is copied out, edited and written back.
				UnityEngine.JointDrive slerpDrive = joint.xDrive;
				slerpDrive.mode = UnityEngine.JointDriveMode.Velocity;
				slerpDrive.maximumForce = UnityEngine.Mathf.Infinity;
				joint.xDrive = slerpDrive;
				slerpDrive = joint.yDrive;
				slerpDrive.mode = UnityEngine.JointDriveMode.Velocity;
				slerpDrive.maximumForce = UnityEngine.Mathf.Infinity;
				joint.yDrive = slerpDrive;
				slerpDrive = joint.zDrive;
				slerpDrive.mode = UnityEngine.JointDriveMode.Velocity;
				slerpDrive.maximumForce = UnityEngine.Mathf.Infinity;
				joint.zDrive = slerpDrive;
			}
		}
        // With an empty part list, rootPart stays unset and the array is empty.
        weaponObj.parts = new WeaponPart[partList.length];
        for (int i = 0; i < partList.length; i++) {
            weaponObj.parts[i] = partList[i] as WeaponPart;
            (partList[i] as WeaponPart).weapon = weaponObj;
        }
		return weaponObj;
	}
}
