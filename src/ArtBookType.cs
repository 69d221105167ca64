/// <summary>图鉴种类 (byte on the wire)</summary>
public enum ArtBookType
{
    WARSHIP = 1,
}
