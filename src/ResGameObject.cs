/*
 * Holds a loaded Unity object with a resource type code, which defaults to TYPE_BOUNLD.
 */
using UnityEngine;
using System;
public class ResGameObject
{
    public UnityEngine.Object obj;
    //1-texture,2-text,3-bounld
    public byte resType = 3;
    public const byte TYPE_TEXTURE = 1;
    public const byte TYPE_XML = 2;
    public const byte TYPE_BOUNLD = 3;

}
