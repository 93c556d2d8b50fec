/*
 * Records a reflected member, whether it is a field, and its type.
 */
using System.Reflection;
using System;

namespace LitJson
{

	// Internal use only
	internal struct PropertyMetadata {
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
