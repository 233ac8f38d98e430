using System;

/// <summary>
/// Class that represents Plist value types
/// </summary>
public enum ISD_PlistValueTypes {
	/// <summary>
	/// Implicit values run from 0 to 5, and String is the default.
	/// </summary>
	String,
	Integer,
	Float,
	Boolean,
	Array,
	Dictionary
};
