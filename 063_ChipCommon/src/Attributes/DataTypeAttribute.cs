/*
 * Tags a member with a DataTypeEnum category; the private parameterless constructor forces every
 * usage to name one.
 */
using ChipCommon.Enums;
using System;

namespace ChipCommon.Attributes
{
	public class DataTypeAttribute : Attribute
	{
		private DataTypeAttribute()
		{
		}

		public DataTypeEnum DataTypeEnum { get; set; }

		public DataTypeAttribute(DataTypeEnum dataTypeEnum)
		{
			DataTypeEnum = dataTypeEnum;
		}
	}
}
