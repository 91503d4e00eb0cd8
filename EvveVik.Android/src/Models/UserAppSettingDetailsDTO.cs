/*
 * Converts user app settings between the entity type and an Android-side DTO. NameFormat and
 * IncludeInactive are copied directly, and the grade-level list is rebuilt item by item.
 * GradeLevelDTO is the per-grade form used on this side, and the NameFormat class holds a display
 * name, an API key and a selection flag.
 */
using Android.OS;
using EvveVik.Android.Models.Parcelables;
using System.Collections.Generic;

namespace EvveVik.Android.Models
{
	public class UserAppSettingDetailsDTO
	{
		public static UserAppSettingDetailsDTO ConvertToDTO(EvveVik.Entity.UserAppSettingDetails item)
		{
			UserAppSettingDetailsDTO result = new UserAppSettingDetailsDTO()
			{
				NameFormat = item.NameFormat
			};
			List<GradeLevelDTO> gradeLevelDTOs = new List<GradeLevelDTO>();
			// GradeLevels must be non-null. Each grade is copied into a new GradeLevelDTO, so the
			// two lists share no item objects.
			foreach (var gradeLevel in item.GradeLevels)
			{
				gradeLevelDTOs.Add(new GradeLevelDTO
				{
					IsSelected = gradeLevel.IsSelected,
					Id = gradeLevel.Id,
					Name = gradeLevel.Name
				});
			}
			result.GradeLevels = gradeLevelDTOs;
			result.IncludeInactive = item.IncludeInactive;
			return result;
		}
		/// <summary>
		/// Mirror of ConvertToDTO that builds fresh entity GradeLevel objects from the DTO list,
		/// which must be non-null.
		/// </summary>
		public static EvveVik.Entity.UserAppSettingDetails DTOCovertOrignal(UserAppSettingDetailsDTO item)
		{
			EvveVik.Entity.UserAppSettingDetails result = new EvveVik.Entity.UserAppSettingDetails()
			{
				NameFormat = item.NameFormat
			};
			List<EvveVik.Entity.GradeLevel> gradeLevelDTOs = new List<EvveVik.Entity.GradeLevel>();
			foreach (var gradeLevel in item.GradeLevels)
			{
				gradeLevelDTOs.Add(new EvveVik.Entity.GradeLevel
				{
					IsSelected = gradeLevel.IsSelected,
					Id = gradeLevel.Id,
					Name = gradeLevel.Name
				});
			}
			result.GradeLevels = gradeLevelDTOs;
			result.IncludeInactive = item.IncludeInactive;
			return result;
		}

		public string NameFormat { get; set; }
		public List<GradeLevelDTO> GradeLevels { get; set; }
		public bool IncludeInactive { get; set; }
	}
	public class GradeLevelDTO
	{
		public bool IsSelected { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// Prefixes the name; for example, Name "5" gives "Grade 5".
		/// </summary>
		public string NameWithGrade()
		{
			return "Grade " + Name;
		}

		public GradeLevelDTO()
		{
		}

		public GradeLevelDTO(bool _IsSelected, int _Id, string _Name)
		{
			IsSelected = _IsSelected;
			Id = _Id;
			Name = _Name;
		}

		public int DescribeContents()
		{
			return 0;
		}

		/// <summary>
		/// Returns a separate copy of the three fields, so changing the copy leaves this object
		/// untouched.
		/// </summary>
		public GradeLevelDTO Clone()
		{
			return new GradeLevelDTO { IsSelected = IsSelected, Name = Name, Id = Id };
		}
	}

	public class NameFormat
	{
		public string DisplayName { get; set; }
		public string APIKey { get; set; }
		public bool IsSelected { get; set; }
	}
}
