/*
 * Holds the Java package prefix used to locate the Android helper classes.
 */
using UnityEngine;
	
public class PropellerHeadCommon : MonoBehaviour
{
    public const string kAndroidNameSpace = "com.jaldemex.PropellerHead";			
}
