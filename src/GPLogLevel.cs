/// <summary>
/// Log severities ordered from VERBOSE (0) up to ERROR (3).
/// </summary>
public enum GPLogLevel {
	 VERBOSE,  
	 INFO,    
	 WARNING,  
	 ERROR    
};
