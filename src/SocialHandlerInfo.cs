/*
 * Result of a social call, deserialized from JSON by IxmezoSocialGate.onComplete.
 */
using UnityEngine;

public class SocialHandlerInfo{
	public IxmezoSocialGate.SOCIAL_REQUEST request;
	public IxmezoSocialGate.SOCIAL_PLATFORM platform;
	public bool isSuccess;
	public string message;
	public int errorCode;
}
