/*
 * Pairs an id string with raw image bytes.
 */
using System;

[Serializable]
public class PVPCharImage
{
    public string id;

    public byte[] image;
}
