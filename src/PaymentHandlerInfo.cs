/*
 * Result of a payment callback: success flag, message, purchases, and which request it answers.
 */
using UnityEngine;

public class PaymentHandlerInfo{
	public bool isSuccess;
	public string message;
	
	public PaymentInfo[] payments;
	
	public IxmezoPaymentGate.PAYMENT_REQUEST request = IxmezoPaymentGate.PAYMENT_REQUEST.REQ_BUY_ITEM;
}
