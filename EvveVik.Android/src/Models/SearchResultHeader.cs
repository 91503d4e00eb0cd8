/*
 * Groups student results under one grade heading, with an id and an expanded flag that starts
 * false.
 */
using EvveVik.Entity;
using System.Collections.Generic;

namespace EvveVik.Android.Models
{
	public class SearchResultHeader
	{
		public int ID { set; get; }
		public string GradeName { set; get; }
		public bool IsExpanded { set; get; } = false;
		public List<StudentResultResponse> StudentDetails { set; get; }
	}
}
