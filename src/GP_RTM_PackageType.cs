/// <summary>
/// Types of RTM packages
/// </summary>
public enum GP_RTM_PackageType {
		/// <summary>
		/// Implicit values: RELIABLE is 0 and UNRELIABLE is 1.
		/// </summary>
		RELIABLE, 	//packet delivery is guaranteed, including lost packagaes detection and retransmission
		UNRELIABLE  //despite the fact that message is going to be delivied it ENTIRELY is not guaranteed
}
