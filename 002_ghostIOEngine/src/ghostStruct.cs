/*
 * Stores one sampled transform as plain values: position split into three floats, rotation kept as
 * a quaternion and scale as three floats.
 */
using UnityEngine;

public struct ghostStruct {
    public readonly float posx, posy, posz;
    public readonly Quaternion rot;
    public readonly float scalex, scaley, scalez;

    public ghostStruct(Transform passedTransform)
    {
        // Position and rotation are world-space, while scale is the local scale.
        this.posx = passedTransform.position.x;
        this.posy = passedTransform.position.y;
        this.posz = passedTransform.position.z;
        this.rot = passedTransform.rotation;
        this.scalex = passedTransform.localScale.x;
        this.scaley = passedTransform.localScale.y;
        this.scalez = passedTransform.localScale.z;
    }
    public ghostStruct(Vector3 _position,Vector3 _scale,Quaternion _rotation)
    {
        this.posx = _position.x;
        this.posy = _position.y;
        this.posz = _position.z;
        this.rot = _rotation;
        this.scalex = _scale.x;
        this.scaley = _scale.y;
        this.scalez = _scale.z;
    }
}
