/*
 * Asset data for a readme: an icon and title, plus sections holding heading, text, link text and
 * url.
 */
using System;
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;
    public string titlesub;
    public float iconMaxWidth = 128f;

    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
