/*
 * Static helpers that add a ConfigurableJoint to a GameObject to constrain its physics body.
 * Create2dLock has no connected body, so it ties the object to the world. It locks Z movement and
 * rotation about X and Y, which keeps the body moving in the XY plane while it can still spin
 * about Z. PinObjects locks all six axes to another object's rigidbody. PinObjectsFree does the
 * same but leaves Z rotation at the joint default, so the pinned object can still turn about Z
 * like a hinge.
 */
using System;
using UnityEngine;

[Serializable]
public class LorvezaHelper : MonoBehaviour
{
  public static void Create2dLock(GameObject obj)
  {
    ConfigurableJoint configurableJoint = (ConfigurableJoint) obj.AddComponent(typeof (ConfigurableJoint));
    // Axes not set here keep the joint's default Free motion, which is why X/Y movement and Z
    // rotation stay open.
    ConfigurableJointMotion jointMotion = ConfigurableJointMotion.Locked;
    configurableJoint.zMotion = jointMotion;
    configurableJoint.angularXMotion = jointMotion;
    configurableJoint.angularYMotion = jointMotion;
    configurableJoint.configuredInWorldSpace = true;
  }

  public static void PinObjects(GameObject obj, GameObject connected)
  {
    ConfigurableJoint configurableJoint = (ConfigurableJoint) obj.AddComponent(typeof (ConfigurableJoint));
    ConfigurableJointMotion jointMotion = ConfigurableJointMotion.Locked;
    configurableJoint.connectedBody = connected.rigidbody;
    configurableJoint.xMotion = jointMotion;
    configurableJoint.yMotion = jointMotion;
    configurableJoint.zMotion = jointMotion;
    configurableJoint.angularXMotion = jointMotion;
    configurableJoint.angularYMotion = jointMotion;
    configurableJoint.angularZMotion = jointMotion;
    // The anchor is at the pinned object's own origin.
    configurableJoint.anchor = Vector3.zero;
    configurableJoint.configuredInWorldSpace = true;
  }

  public static void PinObjectsFree(GameObject obj, GameObject connected)
  {
    ConfigurableJoint configurableJoint = (ConfigurableJoint) obj.AddComponent(typeof (ConfigurableJoint));
    ConfigurableJointMotion jointMotion = ConfigurableJointMotion.Locked;
    configurableJoint.connectedBody = connected.rigidbody;
    configurableJoint.xMotion = jointMotion;
    configurableJoint.yMotion = jointMotion;
    configurableJoint.zMotion = jointMotion;
    configurableJoint.angularXMotion = jointMotion;
    configurableJoint.angularYMotion = jointMotion;
    // angularZMotion is left unset, which is the only difference from PinObjects.
    configurableJoint.anchor = Vector3.zero;
    configurableJoint.configuredInWorldSpace = true;
  }

  public virtual void Main()
  {
  }
}
