/// <summary>
/// Six transaction error codes valued 0 to 5; SKErrorUnknown is 0 and the default.
/// </summary>
public enum IOSTransactionErrorCode
{
	SKErrorUnknown,

	SKErrorClientInvalid,

	SKErrorPaymentCancelled,

	SKErrorPaymentInvalid,

	SKErrorPaymentNotAllowed,

	SKErrorStoreProductNotAvailable
}
