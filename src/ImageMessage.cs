/*
 * Holds five public string fields as a [Serializable] record that serializers can fill by field
 * name.
 */
using LitJson;
using System;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ImageMessage
{
    public string id;
    public string title;
    public string message;
    public string image;
    public string adRPB;
}
