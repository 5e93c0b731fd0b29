/*
 * Pairs a string alias with an int version number.
 */
using System;

namespace BelneLia.APED.Controls
{
	public interface IDBVersion
	{
		string Alias { get; set; }
		int Version { get; set; }
	}
}
