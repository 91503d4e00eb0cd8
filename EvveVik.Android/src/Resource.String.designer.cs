#pragma warning disable 1591

namespace EvveVik.Android {
	
	
	public partial class Resource
	{
		
		public class String
		{
			public const int abc_action_bar_home_description = 2131689481;
			
			public const int abc_action_bar_up_description = 2131689482;
			
			public const int abc_action_menu_overflow_description = 2131689483;
			
			public const int abc_action_mode_done = 2131689484;
			
			public const int abc_activitychooserview_choose_application = 2131689486;
			
			public const int abc_activity_chooser_view_see_all = 2131689485;
			
			public const int abc_capital_off = 2131689487;
			
			public const int abc_capital_on = 2131689488;
			
			public const int abc_menu_alt_shortcut_label = 2131689489;
			
			public const int abc_menu_ctrl_shortcut_label = 2131689490;
			
			public const int abc_menu_delete_shortcut_label = 2131689491;
			
			public const int abc_menu_enter_shortcut_label = 2131689492;
			
			public const int abc_menu_function_shortcut_label = 2131689493;
			
			public const int abc_menu_meta_shortcut_label = 2131689494;
			
			public const int abc_menu_shift_shortcut_label = 2131689495;
			
			public const int abc_menu_space_shortcut_label = 2131689496;
			
			public const int abc_menu_sym_shortcut_label = 2131689497;
			
			public const int abc_prepend_shortcut_label = 2131689498;
			
			public const int abc_searchview_description_clear = 2131689500;
			
			public const int abc_searchview_description_query = 2131689501;
			
			public const int abc_searchview_description_search = 2131689502;
			
			public const int abc_searchview_description_submit = 2131689503;
			
			public const int abc_searchview_description_voice = 2131689504;
			
			public const int abc_search_hint = 2131689499;
			
			public const int abc_shareactionprovider_share_with = 2131689505;
			
			public const int abc_shareactionprovider_share_with_application = 2131689506;
			
			public const int abc_toolbar_collapse_description = 2131689507;
			
			public const int aboutus = 2131689508;
			
			public const int absences_text = 2131689509;
			
			public const int action_settings = 2131689510;
			
			public const int addfav = 2131689516;
			
			public const int add_actions = 2131689511;
			
			public const int add_incident = 2131689512;
			
			public const int add_infraction = 2131689513;
			
			public const int add_places = 2131689514;
			
			public const int add_teachers = 2131689515;
			
			public const int alert = 2131689517;
			
			public const int alert_already_exits = 2131689518;
			
			public const int alert_file_already = 2131689519;
			
			public const int alert_select_grouby = 2131689520;
			
			public const int all = 2131689521;
			
			public const int allcontact = 2131689527;
			
			public const int allcontacts = 2131689528;
			
			public const int allfield = 2131689529;
			
			public const int allGrades = 2131689522;
			
			public const int all_both_contacts = 2131689523;
			
			public const int all_schools = 2131689524;
			
			public const int all_staff = 2131689525;
			
			public const int all_students_contacts = 2131689526;
			
			public const int alternate = 2131689530;
			
			public const int api_error = 2131689531;
			
			public const int appbar_scrolling_view_behavior = 2131689533;
			
			public const int applock = 2131689534;
			
			public const int applogin = 2131689535;
			
			public const int apppwd = 2131689536;
			
			public const int appsettings = 2131689537;
			
			public const int app_name = 2131689532;
			
			public const int attach_picture = 2131689538;
			
			public const int attendance_errormsg = 2131689539;
			
			public const int attendance_errormsg_get = 2131689540;
			
			public const int attendance_settings_text = 2131689541;
			
			public const int attendance_text = 2131689542;
			
			public const int authenticate = 2131689543;
			
			public const int authenticatewarning = 2131689544;
			
			public const int authenticationrequired = 2131689545;
			
			public const int back = 2131689546;
			
			public const int basicinfo = 2131689547;
			
			public const int both = 2131689548;
			
			public const int bottom_sheet_behavior = 2131689549;
			
			public const int btn_next = 2131689550;
			
			public const int btn_prev = 2131689551;
			
			public const int btn_update = 2131689552;
			
			public const int btn_veriy = 2131689553;
			
			public const int byrelationship = 2131689554;
			
			public const int callerIDmessage = 2131689555;
			
			public const int cancel = 2131689556;
			
			public const int cancel_small = 2131689557;
			
			public const int cannotbeempty = 2131689558;
			
			public const int change = 2131689559;
			
			public const int characters = 2131689563;
			
			public const int character_counter_content_description = 2131689560;
			
			public const int character_counter_overflowed_content_description = 2131689561;
			
			public const int character_counter_pattern = 2131689562;
			
			public const int chip_text = 2131689564;
			
			public const int choose_photo = 2131689565;
			
			public const int choose_selection = 2131689566;
			
			public const int clear_text_end_icon_content_description = 2131689567;
			
			public const int close_text = 2131689568;
			
			public const int comment = 2131689569;
			
			public const int compose = 2131689570;
			
			public const int contact = 2131689571;
			
			public const int contactfield = 2131689572;
			
			public const int contactfield_errormsg = 2131689573;
			
			public const int contactfield_loaderror = 2131689574;
			
			public const int contacts = 2131689575;
			
			public const int contactsbasedonthefollowingcriteria = 2131689578;
			
			public const int contacts_errormsg = 2131689576;
			
			public const int contacts_loaderror = 2131689577;
			
			public const int continuetext = 2131689579;
			
			public const int copy_toast_msg = 2131689580;
			
			public const int coursegrades_text = 2131689581;
			
			public const int coursempdetails_text = 2131689582;
			
			public const int currentday = 2131689583;
			
			public const int daily_attendance_text = 2131689584;
			
			public const int daily_attendance_today_text = 2131689585;
			
			public const int dashboard_text = 2131689586;
			
			public const int daterange_text = 2131689588;
			
			public const int date_colon = 2131689587;
			
			public const int decipline_settings = 2131689589;
			
			public const int delete_info = 2131689590;
			
			public const int demoField = 2131689591;
			
			public const int demofield_errormsg = 2131689592;
			
			public const int demofield_loaderror = 2131689593;
			
			public const int demographics_text = 2131689595;
			
			public const int demographic_settings = 2131689594;
			
			public const int discipline_settings_text = 2131689596;
			
			public const int discipline_text = 2131689597;
			
			public const int dismissals_text = 2131689598;
			
			public const int display_name = 2131689599;
			
			public const int display_name_summary = 2131689600;
			
			public const int districtmode = 2131689611;
			
			public const int district_grade_info = 2131689601;
			
			public const int district_nolicence_desc = 2131689602;
			
			public const int district_nolicense = 2131689603;
			
			public const int district_nopermission = 2131689604;
			
			public const int district_nopermission_desc = 2131689605;
			
			public const int district_notenabled = 2131689606;
			
			public const int district_notenabled_desc = 2131689607;
			
			public const int district_permission_message = 2131689608;
			
			public const int district_unexpected_error = 2131689609;
			
			public const int district_unexpected_error_desc = 2131689610;
			
			public const int dontshow = 2131689612;
			
			public const int drafts = 2131689613;
			
			public const int email = 2131689614;
			
			public const int email2 = 2131689615;
			
			public const int email_alert_message = 2131689616;
			
			public const int email_id = 2131689617;
			
			public const int email_msg_error = 2131689618;
			
			public const int email_notifiaction = 2131689619;
			
			public const int email_subjectandmsg_error = 2131689621;
			
			public const int email_subject_error = 2131689620;
			
			public const int empty_code = 2131689622;
			
			public const int empty_code_length = 2131689623;
			
			public const int enabled_schools = 2131689624;
			
			public const int enablefingerprint = 2131689625;
			
			public const int enterpsd = 2131689629;
			
			public const int enterthepasswordfor = 2131689630;
			
			public const int enter_comment = 2131689626;
			
			public const int enter_message = 2131689627;
			
			public const int enter_text_voice = 2131689628;
			
			public const int entry_withdrawal = 2131689631;
			
			public const int error = 2131689632;
			
			public const int error_app_setting = 2131689633;
			
			public const int error_app_setting_grade = 2131689634;
			
			public const int error_app_setting_inactive = 2131689635;
			
			public const int error_app_setting_nameformat = 2131689636;
			
			public const int error_explanamtion = 2131689637;
			
			public const int error_icon_content_description = 2131689638;
			
			public const int error_no_comment_selected = 2131689639;
			
			public const int error_no_grade_selected = 2131689640;
			
			public const int error_no_rotation_selection = 2131689641;
			
			public const int exclamationtext = 2131689642;
			
			public const int Exitwithoutsaving = 2131689472;
			
			public const int exposed_dropdown_menu_content_description = 2131689643;
			
			public const int extra_text = 2131689644;
			
			public const int fab_transformation_scrim_behavior = 2131689645;
			
			public const int fab_transformation_sheet_behavior = 2131689646;
			
			public const int fallback_menu_item_copy_link = 2131689647;
			
			public const int fallback_menu_item_open_in_browser = 2131689648;
			
			public const int fallback_menu_item_share_link = 2131689649;
			
			public const int favorites = 2131689650;
			
			public const int favtitle_placeholder = 2131689651;
			
			public const int female_text = 2131689652;
			
			public const int FieldError = 2131689473;
			
			public const int filterfielderror_text = 2131689654;
			
			public const int filter_hint = 2131689653;
			
			public const int fingerprint = 2131689655;
			
			public const int fingerprintbrief = 2131689657;
			
			public const int fingerprintloginenabled = 2131689658;
			
			public const int fingerprint_tryagin = 2131689656;
			
			public const int from_text = 2131689659;
			
			public const int generic_api_error = 2131689660;
			
			public const int gotosettings = 2131689661;
			
			public const int grade1 = 2131689662;
			
			public const int grade2 = 2131689663;
			
			public const int gradefilterfielderror_text = 2131689668;
			
			public const int gradelevel = 2131689669;
			
			public const int gradelevel_loaderror = 2131689670;
			
			public const int Grades = 2131689474;
			
			public const int GradesError = 2131689475;
			
			public const int grades_text = 2131689671;
			
			public const int grade_hint = 2131689664;
			
			public const int grade_order = 2131689665;
			
			public const int grade_settings = 2131689667;
			
			public const int grade_setting_get = 2131689666;
			
			public const int groups = 2131689674;
			
			public const int group_studentabsent_today = 2131689672;
			
			public const int group_studenttardy_today = 2131689673;
			
			public const int header_two_factor = 2131689675;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131689676;
			
			public const int hide_psd = 2131689677;
			
			public const int hint_search_staff = 2131689678;
			
			public const int history = 2131689679;
			
			public const int homephone = 2131689680;
			
			public const int householdcontacts = 2131689681;
			
			public const int householdphone = 2131689682;
			
			public const int icon_content_description = 2131689683;
			
			public const int id = 2131689684;
			
			public const int incident_remove_first = 2131689685;
			
			public const int incidents_text = 2131689686;
			
			public const int include_sections = 2131689687;
			
			public const int individual = 2131689688;
			
			public const int individual_staff = 2131689689;
			
			public const int individual_staffs_error = 2131689690;
			
			public const int individual_students = 2131689691;
			
			public const int individual_students_error = 2131689692;
			
			public const int info_two_factor = 2131689693;
			
			public const int infraction_action_select = 2131689694;
			
			public const int infraction_select = 2131689695;
			
			public const int keepmelogin = 2131689696;
			
			public const int label_active = 2131689697;
			
			public const int label_inactive = 2131689698;
			
			public const int label_submit = 2131689699;
			
			public const int label_submitted = 2131689700;
			
			public const int lable_advance_search = 2131689701;
			
			public const int lable_all_relationship = 2131689702;
			
			public const int lable_attach = 2131689703;
			
			public const int lable_attachment = 2131689704;
			
			public const int lable_attched_msg = 2131689705;
			
			public const int lable_begins_with = 2131689706;
			
			public const int lable_close_save = 2131689707;
			
			public const int lable_contact_fields = 2131689708;
			
			public const int lable_contains = 2131689709;
			
			public const int lable_demo_fields = 2131689710;
			
			public const int lable_inactive = 2131689711;
			
			public const int lable_relationship = 2131689712;
			
			public const int lable_total = 2131689713;
			
			public const int last_modified = 2131689714;
			
			public const int last_used = 2131689715;
			
			public const int limit_action = 2131689716;
			
			public const int limit_infraction = 2131689717;
			
			public const int limit_place = 2131689718;
			
			public const int limit_teacher = 2131689719;
			
			public const int list_view_default_empty_content = 2131689720;
			
			public const int loading = 2131689721;
			
			public const int loggingin = 2131689722;
			
			public const int login = 2131689723;
			
			public const int loginHomeactivity = 2131689724;
			
			public const int loginnopermission = 2131689725;
			
			public const int logintoevvevik = 2131689726;
			
			public const int logout = 2131689727;
			
			public const int logout_caps = 2131689728;
			
			public const int logout_message = 2131689729;
			
			public const int male_text = 2131689730;
			
			public const int markingperiodnarrative_text = 2131689732;
			
			public const int marking_periods_summary = 2131689731;
			
			public const int messages = 2131689734;
			
			public const int message_count = 2131689733;
			
			public const int mobile = 2131689735;
			
			public const int more = 2131689736;
			
			public const int msg_error = 2131689737;
			
			public const int msg_more_then_10 = 2131689738;
			
			public const int msg_retry_dashboard = 2131689739;
			
			public const int mtrl_badge_numberless_content_description = 2131689740;
			
			public const int mtrl_chip_close_icon_content_description = 2131689741;
			
			public const int mtrl_exceed_max_badge_number_suffix = 2131689742;
			
			public const int mtrl_picker_a11y_next_month = 2131689743;
			
			public const int mtrl_picker_a11y_prev_month = 2131689744;
			
			public const int mtrl_picker_announce_current_selection = 2131689745;
			
			public const int mtrl_picker_cancel = 2131689746;
			
			public const int mtrl_picker_confirm = 2131689747;
			
			public const int mtrl_picker_date_header_selected = 2131689748;
			
			public const int mtrl_picker_date_header_title = 2131689749;
			
			public const int mtrl_picker_date_header_unselected = 2131689750;
			
			public const int mtrl_picker_day_of_week_column_header = 2131689751;
			
			public const int mtrl_picker_invalid_format = 2131689752;
			
			public const int mtrl_picker_invalid_format_example = 2131689753;
			
			public const int mtrl_picker_invalid_format_use = 2131689754;
			
			public const int mtrl_picker_invalid_range = 2131689755;
			
			public const int mtrl_picker_navigate_to_year_description = 2131689756;
			
			public const int mtrl_picker_out_of_range = 2131689757;
			
			public const int mtrl_picker_range_header_only_end_selected = 2131689758;
			
			public const int mtrl_picker_range_header_only_start_selected = 2131689759;
			
			public const int mtrl_picker_range_header_selected = 2131689760;
			
			public const int mtrl_picker_range_header_title = 2131689761;
			
			public const int mtrl_picker_range_header_unselected = 2131689762;
			
			public const int mtrl_picker_save = 2131689763;
			
			public const int mtrl_picker_text_input_date_hint = 2131689764;
			
			public const int mtrl_picker_text_input_date_range_end_hint = 2131689765;
			
			public const int mtrl_picker_text_input_date_range_start_hint = 2131689766;
			
			public const int mtrl_picker_text_input_day_abbr = 2131689767;
			
			public const int mtrl_picker_text_input_month_abbr = 2131689768;
			
			public const int mtrl_picker_text_input_year_abbr = 2131689769;
			
			public const int mtrl_picker_toggle_to_calendar_input_mode = 2131689770;
			
			public const int mtrl_picker_toggle_to_day_selection = 2131689771;
			
			public const int mtrl_picker_toggle_to_text_input_mode = 2131689772;
			
			public const int mtrl_picker_toggle_to_year_selection = 2131689773;
			
			public const int nameformat_text = 2131689774;
			
			public const int nameformat_text1 = 2131689775;
			
			public const int nameformat_text2 = 2131689776;
			
			public const int nameformat_text3 = 2131689777;
			
			public const int networkerror = 2131689778;
			
			public const int new_incident = 2131689779;
			
			public const int new_notify = 2131689780;
			
			public const int next = 2131689781;
			
			public const int NoCallerIDMsgLKey = 2131689476;
			
			public const int NoCallerIDTitleLKey = 2131689477;
			
			public const int noincidentstoday_text = 2131689800;
			
			public const int nolicence_desc = 2131689801;
			
			public const int nolicense = 2131689802;
			
			public const int nonhouseholdcontacts = 2131689803;
			
			public const int nopermission = 2131689804;
			
			public const int nopermission_desc = 2131689805;
			
			public const int NoRecepientText = 2131689478;
			
			public const int norelations = 2131689806;
			
			public const int notenabled = 2131689807;
			
			public const int notenabled_desc = 2131689808;
			
			public const int notify = 2131689809;
			
			public const int notifysettings = 2131689812;
			
			public const int notify_new_validation = 2131689810;
			
			public const int notify_resend = 2131689811;
			
			public const int no_basic_info = 2131689782;
			
			public const int no_contact_details = 2131689783;
			
			public const int no_data_found = 2131689784;
			
			public const int no_data_grade = 2131689785;
			
			public const int no_data_notification = 2131689786;
			
			public const int no_data_skill = 2131689787;
			
			public const int no_emergency_contacts = 2131689788;
			
			public const int no_emergency_details = 2131689789;
			
			public const int no_grade_attendance = 2131689790;
			
			public const int no_grade_course = 2131689791;
			
			public const int no_incidents = 2131689792;
			
			public const int no_internet = 2131689793;
			
			public const int no_notify_data_1 = 2131689794;
			
			public const int no_permission_msg = 2131689795;
			
			public const int no_recording = 2131689796;
			
			public const int no_rights = 2131689797;
			
			public const int no_schedule = 2131689798;
			
			public const int no_submittal_data = 2131689799;
			
			public const int officephone = 2131689813;
			
			public const int ok = 2131689814;
			
			public const int oksend = 2131689816;
			
			public const int ok_summary = 2131689815;
			
			public const int on_demand_manual_button_busy = 2131689817;
			
			public const int on_demand_manual_button_idle = 2131689818;
			
			public const int open_camera = 2131689819;
			
			public const int other_text = 2131689820;
			
			public const int outstanding_text = 2131689821;
			
			public const int passwordrequired = 2131689823;
			
			public const int password_toggle_content_description = 2131689822;
			
			public const int path_password_eye = 2131689824;
			
			public const int path_password_eye_mask_strike_through = 2131689825;
			
			public const int path_password_eye_mask_visible = 2131689826;
			
			public const int path_password_strike_through = 2131689827;
			
			public const int penalty_summary = 2131689828;
			
			public const int permission_req = 2131689829;
			
			public const int personal = 2131689830;
			
			public const int popupcancel = 2131689831;
			
			public const int primary = 2131689832;
			
			public const int primarycontactsonly = 2131689833;
			
			public const int privacypolicy = 2131689834;
			
			public const int pwdlogin = 2131689835;
			
			public const int quick_search_min_char = 2131689836;
			
			public const int recipients = 2131689837;
			
			public const int recording = 2131689838;
			
			public const int dralevik = 2131689839;
			
			public const int reload = 2131689840;
			
			public const int remember_device = 2131689841;
			
			public const int remove_text = 2131689842;
			
			public const int resend_code = 2131689843;
			
			public const int retry = 2131689844;
			
			public const int retry_add_incident = 2131689845;
			
			public const int retry_daily_attedance = 2131689846;
			
			public const int retry_daily_incident = 2131689847;
			
			public const int retry_discipline_setting = 2131689848;
			
			public const int retry_field = 2131689849;
			
			public const int retry_gpa = 2131689850;
			
			public const int retry_grade = 2131689851;
			
			public const int retry_grade_course = 2131689852;
			
			public const int retry_grade_setting = 2131689853;
			
			public const int retry_grade_setting_filed = 2131689854;
			
			public const int retry_incident_detail = 2131689855;
			
			public const int retry_incident_history = 2131689856;
			
			public const int retry_mpskill = 2131689857;
			
			public const int retry_schedule = 2131689858;
			
			public const int retry_schedule_module = 2131689859;
			
			public const int retry_schedule_setting = 2131689860;
			
			public const int retry_schedule_setting_update = 2131689861;
			
			public const int retry_staff_demo = 2131689862;
			
			public const int retry_staff_demo_setting = 2131689863;
			
			public const int retry_staff_setting = 2131689864;
			
			public const int retry_student_list = 2131689865;
			
			public const int retry_student_tally = 2131689866;
			
			public const int retry_submittal = 2131689867;
			
			public const int retry_update_incident = 2131689868;
			
			public const int rotation = 2131689869;
			
			public const int schedule_settings_text = 2131689870;
			
			public const int schedule_text = 2131689871;
			
			public const int school = 2131689872;
			
			public const int SchoolsError = 2131689479;
			
			public const int school_list_empty = 2131689873;
			
			public const int school_list_not_available = 2131689874;
			
			public const int search_default = 2131689875;
			
			public const int search_hint = 2131689876;
			
			public const int search_menu_title = 2131689877;
			
			public const int search_result = 2131689878;
			
			public const int search_teacher_hint = 2131689879;
			
			public const int search_text = 2131689880;
			
			public const int search_text_student_staff = 2131689881;
			
			public const int search_validation = 2131689882;
			
			public const int search_validation_msg = 2131689883;
			
			public const int security = 2131689884;
			
			public const int seeall = 2131689885;
			
			public const int selectcontact = 2131689897;
			
			public const int selected = 2131689898;
			
			public const int selectedshools = 2131689899;
			
			public const int selectedstaff = 2131689900;
			
			public const int selectedstudents = 2131689901;
			
			public const int selectrelations = 2131689902;
			
			public const int select_action = 2131689886;
			
			public const int select_contacts = 2131689887;
			
			public const int select_gradelevel = 2131689888;
			
			public const int select_infractions = 2131689889;
			
			public const int select_place = 2131689890;
			
			public const int select_recording = 2131689891;
			
			public const int select_recording_title = 2131689892;
			
			public const int select_rotations = 2131689893;
			
			public const int select_school = 2131689894;
			
			public const int select_schools = 2131689895;
			
			public const int select_teachers = 2131689896;
			
			public const int send = 2131689903;
			
			public const int sending = 2131689904;
			
			public const int sendnotifyexception = 2131689905;
			
			public const int sendnotifysuccess = 2131689906;
			
			public const int sendto = 2131689907;
			
			public const int sendtogradelevels = 2131689909;
			
			public const int sendtoschools = 2131689910;
			
			public const int sendtostaff = 2131689911;
			
			public const int sendtostudents = 2131689912;
			
			public const int sendtoTitle = 2131689908;
			
			public const int served_text = 2131689913;
			
			public const int sessiontimeoutmessage = 2131689914;
			
			public const int showgradelevels_text = 2131689916;
			
			public const int show_psd = 2131689915;
			
			public const int skilldescription_text = 2131689917;
			
			public const int skillgrades_text = 2131689918;
			
			public const int skip = 2131689919;
			
			public const int sorry = 2131689920;
			
			public const int staff = 2131689921;
			
			public const int staff_contactandrelation = 2131689922;
			
			public const int status_bar_notification_info_overflow = 2131689923;
			
			public const int student = 2131689924;
			
			public const int studentInfo_text = 2131689925;
			
			public const int students = 2131689926;
			
			public const int subject = 2131689927;
			
			public const int subject_summary = 2131689928;
			
			public const int success = 2131689929;
			
			public const int summary = 2131689930;
			
			public const int swipetosend = 2131689931;
			
			public const int tab_attendance = 2131689932;
			
			public const int tab_demo = 2131689933;
			
			public const int tab_discipline = 2131689934;
			
			public const int tab_grades = 2131689935;
			
			public const int tab_schedule = 2131689936;
			
			public const int taponmpformoredetails_text = 2131689938;
			
			public const int taptoretry = 2131689939;
			
			public const int tap_call = 2131689937;
			
			public const int tardy_text = 2131689940;
			
			public const int TenDigitCallerIDMsgLKey = 2131689480;
			
			public const int textmessage = 2131689943;
			
			public const int textmessage2 = 2131689944;
			
			public const int texttovoicevalidationmessage = 2131689945;
			
			public const int text_other = 2131689941;
			
			public const int text_voice = 2131689942;
			
			public const int tickmark = 2131689946;
			
			public const int title_edit_incident = 2131689947;
			
			public const int title_grades = 2131689950;
			
			public const int title_grade_gap = 2131689948;
			
			public const int title_grade_level = 2131689949;
			
			public const int title_schedule_days = 2131689951;
			
			public const int title_select_groupby = 2131689952;
			
			public const int title_select_thenby = 2131689953;
			
			public const int title_studentlist = 2131689954;
			
			public const int toauthenticate = 2131689956;
			
			public const int todaysincident_text = 2131689957;
			
			public const int tologin = 2131689958;
			
			public const int total = 2131689959;
			
			public const int touchthesensor = 2131689960;
			
			public const int to_text = 2131689955;
			
			public const int trial_message = 2131689961;
			
			public const int trial_message_caption = 2131689962;
			
			public const int txt_action = 2131689963;
			
			public const int txt_adding = 2131689964;
			
			public const int txt_camera_permission = 2131689965;
			
			public const int txt_comments = 2131689966;
			
			public const int txt_deleting = 2131689967;
			
			public const int txt_edit = 2131689968;
			
			public const int txt_edit_incident = 2131689969;
			
			public const int txt_gallery_permission = 2131689970;
			
			public const int txt_gender = 2131689971;
			
			public const int txt_grade_level = 2131689972;
			
			public const int txt_groupBy = 2131689973;
			
			public const int txt_header_remove_incident = 2131689974;
			
			public const int txt_header_submit_incident = 2131689975;
			
			public const int txt_history = 2131689976;
			
			public const int txt_incident_date = 2131689977;
			
			public const int txt_incident_details = 2131689978;
			
			public const int txt_incident_preview = 2131689979;
			
			public const int txt_infraction = 2131689980;
			
			public const int txt_none = 2131689997;
			
			public const int txt_nostudenttally = 2131689998;
			
			public const int txt_no_actions = 2131689981;
			
			public const int txt_no_attendance = 2131689982;
			
			public const int txt_no_comments = 2131689983;
			
			public const int txt_no_contactfields = 2131689984;
			
			public const int txt_no_contacts = 2131689985;
			
			public const int txt_no_data = 2131689986;
			
			public const int txt_no_data_found = 2131689987;
			
			public const int txt_no_demofields = 2131689988;
			
			public const int txt_no_incident = 2131689989;
			
			public const int txt_no_incident_data = 2131689990;
			
			public const int txt_no_pictures = 2131689991;
			
			public const int txt_no_places = 2131689992;
			
			public const int txt_no_results = 2131689993;
			
			public const int txt_no_staff_attendance = 2131689994;
			
			public const int txt_no_student = 2131689995;
			
			public const int txt_no_teachers = 2131689996;
			
			public const int txt_pictures = 2131689999;
			
			public const int txt_place = 2131690000;
			
			public const int txt_preview = 2131690001;
			
			public const int txt_rot = 2131690002;
			
			public const int txt_save = 2131690003;
			
			public const int txt_search_on = 2131690004;
			
			public const int txt_student = 2131690005;
			
			public const int txt_studentTally = 2131690006;
			
			public const int txt_submiting = 2131690007;
			
			public const int txt_submittal = 2131690008;
			
			public const int txt_teacher = 2131690009;
			
			public const int txt_thenBy = 2131690010;
			
			public const int txt_totalIncidents = 2131690011;
			
			public const int txt_totalStudents = 2131690012;
			
			public const int txt_updating = 2131690013;
			
			public const int txt_view_gap = 2131690014;
			
			public const int unsuccessful = 2131690015;
			
			public const int unsuccessful_message = 2131690016;
			
			public const int upload_text = 2131690017;
			
			public const int useyourfingerprinttoaccessevvevik = 2131690018;
			
			public const int validation1_contactandrelation = 2131690019;
			
			public const int validation2_contactandrelation = 2131690020;
			
			public const int verification_code = 2131690021;
			
			public const int version = 2131690022;
			
			public const int voicemessage = 2131690031;
			
			public const int voicemessage2 = 2131690032;
			
			public const int voicemessage_recording = 2131690033;
			
			public const int voicemessage_ttv = 2131690034;
			
			public const int voice_alert_message = 2131690023;
			
			public const int voice_call_no = 2131690024;
			
			public const int voice_content = 2131690025;
			
			public const int voice_error = 2131690026;
			
			public const int voice_id = 2131690027;
			
			public const int voice_id2 = 2131690028;
			
			public const int voice_msg_error = 2131690029;
			
			public const int voice_note = 2131690030;
			
			public const int warning = 2131690035;
			
			public const int whichcontacts = 2131690036;
			
			public const int whoshouldreceivethisnotification = 2131690037;
			
			public const int About_Us = 2131690038;
			
			public const int AllContacts = 2131690039;
			
			public const int App_Version = 2131690040;
			
			public const int ByRelationship = 2131690041;
			
			public const int CONTACT_RELATIONS = 2131690042;
			
			public const int Copyright = 2131690043;
			
			public const int ERROR_RETRY_MESSAGE = 2131690044;
			
			public const int ErrorRelation = 2131690045;
			
			public const int Error_loading = 2131690046;
			
			public const int EvveVik = 2131690047;
			
			public const int Householdonly = 2131690048;
			
			public const int ImprovedGPA = 2131690049;
			
			public const int NoRelationship = 2131690050;
			
			public const int NonHouseholdOnly = 2131690051;
			
			public const int NotifyAllSchools = 2131690052;
			
			public const int NotifyHistoryDrafts = 2131690053;
			
			public const int NotifyHistoryFav = 2131690054;
			
			public const int NotifyHistoryScheduled = 2131690055;
			
			public const int NotifySchoolSelect = 2131690056;
			
			public const int Privacy_Policy = 2131690057;
			
			public const int ScreenSchools = 2131690058;
			
			public const int Sign_Hide = 2131690059;
			
			public const int Sign_Show = 2131690060;
			
			public const int YoursGrade = 2131690061;
			
			public const int absence_details_for = 2131690062;
			
			public const int absence_status_error = 2131690063;
			
			public const int absent = 2131690064;
			
			public const int academic_rotation = 2131690065;
			
			public const int access = 2131690066;
			
			public const int active_status = 2131690067;
			
			public const int alert_student_email = 2131690068;
			
			public const int allStaff = 2131690069;
			
			public const int allStudents_AllStaff = 2131690070;
			
			public const int all_ViewEntryWithdrawalStat = 2131690071;
			
			public const int ap_validation_noRecordsFound = 2131690072;
			
			public const int app_Version = 2131690073;
			
			public const int app_login = 2131690074;
			
			public const int app_login_fingerprint_enable = 2131690075;
			
			public const int assCountry_AllStudents = 2131690076;
			
			public const int atleast_one_error = 2131690077;
			
			public const int attendance = 2131690078;
			
			public const int attendanceSummeryDescription = 2131690079;
			
			public const int attendance_date_range = 2131690080;
			
			public const int attendance_grade_level_title = 2131690081;
			
			public const int button_ok = 2131690082;
			
			public const int bySchools = 2131690083;
			
			public const int byStaff = 2131690084;
			
			public const int byStudents = 2131690085;
			
			public const int caller_id_error = 2131690086;
			
			public const int caller_id_unavailable = 2131690087;
			
			public const int caution = 2131690088;
			
			public const int change_attendance_setting_error = 2131690089;
			
			public const int checkSelection = 2131690090;
			
			public const int class_FingerPrintSetupCompleted = 2131690091;
			
			public const int class_cancel = 2131690092;
			
			public const int class_settings = 2131690093;
			
			public const int class_setupFingerprint = 2131690094;
			
			public const int class_setupFingerprintMessage = 2131690095;
			
			public const int class_thankyou = 2131690096;
			
			public const int classes_and_students_text = 2131690097;
			
			public const int close_title = 2131690098;
			
			public const int common_gradedetails = 2131690099;
			
			public const int contactAdmins = 2131690100;
			
			public const int contact_field_title = 2131690101;
			
			public const int contact_relation_ship = 2131690102;
			
			public const int course_order = 2131690103;
			
			public const int daccess = 2131690104;
			
			public const int daily_incidents = 2131690105;
			
			public const int dailyattendance_title = 2131690106;
			
			public const int demo_tab_contacts = 2131690107;
			
			public const int demo_tab_student = 2131690108;
			
			public const int demographic_fields_name = 2131690109;
			
			public const int demographics = 2131690110;
			
			public const int demographics_header = 2131690111;
			
			public const int dialog_title_noaccess = 2131690112;
			
			public const int dialog_title_nocurschl = 2131690113;
			
			public const int discipline = 2131690114;
			
			public const int disciplineSummariyStatsOfIncident = 2131690115;
			
			public const int discipline_details_text = 2131690116;
			
			public const int dismissal = 2131690117;
			
			public const int district_nonotifyschool = 2131690118;
			
			public const int district_office_title = 2131690119;
			
			public const int district_staff_header_title = 2131690120;
			
			public const int dnoAccess = 2131690121;
			
			public const int dnotPermitted = 2131690122;
			
			public const int dnotPermitted1 = 2131690123;
			
			public const int dnotTriggered = 2131690124;
			
			public const int doNotHaveAccess = 2131690125;
			
			public const int dtrigger = 2131690126;
			
			public const int dyourSchool = 2131690127;
			
			public const int enable_fingerar_id = 2131690128;
			
			public const int enroll = 2131690129;
			
			public const int enter_email_msg_alert = 2131690130;
			
			public const int enter_message_alert = 2131690131;
			
			public const int enter_password = 2131690132;
			
			public const int enter_subject_alert = 2131690133;
			
			public const int enter_textvoice_alert = 2131690134;
			
			public const int error_occurred_while_loading = 2131690135;
			
			public const int error_response = 2131690136;
			
			public const int error_something_went_wrong = 2131690137;
			
			public const int fav_description = 2131690138;
			
			public const int fields = 2131690139;
			
			public const int filters_warning_title = 2131690140;
			
			public const int genericErrorRetry = 2131690141;
			
			public const int globError = 2131690142;
			
			public const int gpa_text = 2131690143;
			
			public const int grade = 2131690144;
			
			public const int grade1_marking_peroid = 2131690145;
			
			public const int grade2_marking_peroid = 2131690146;
			
			public const int grade_settings_marking_period_text = 2131690147;
			
			public const int grades = 2131690148;
			
			public const int hdr_searchResult = 2131690149;
			
			public const int header_studentInfo = 2131690150;
			
			public const int incidentPreviewHeaderLabel = 2131690151;
			
			public const int individualstudents_text = 2131690152;
			
			public const int info = 2131690153;
			
			public const int infoMessage = 2131690154;
			
			public const int invalid_login = 2131690155;
			
			public const int label_fields = 2131690156;
			
			public const int label_select_field = 2131690157;
			
			public const int label_select_grade_s = 2131690158;
			
			public const int label_select_one_grads = 2131690159;
			
			public const int label_selected = 2131690160;
			
			public const int label_student_schedule_rotation = 2131690161;
			
			public const int label_text = 2131690162;
			
			public const int lbl_add_new_incident = 2131690163;
			
			public const int lbl_edit_incident = 2131690164;
			
			public const int lbl_next = 2131690165;
			
			public const int lbl_preview = 2131690166;
			
			public const int list_type = 2131690167;
			
			public const int loading_text = 2131690168;
			
			public const int mandatoryrecipients = 2131690169;
			
			public const int marking_period = 2131690170;
			
			public const int marking_period_min_1 = 2131690171;
			
			public const int max_staff_add = 2131690172;
			
			public const int maximumNoOfInfraction__ = 2131690173;
			
			public const int message_cannot_remove_first = 2131690174;
			
			public const int message_data_load_error = 2131690175;
			
			public const int message_please_enter_all_fields = 2131690176;
			
			public const int mp_grade_title = 2131690177;
			
			public const int msg_APNotify = 2131690178;
			
			public const int msg_APNotify_Enabled = 2131690179;
			
			public const int msg_NoSchool = 2131690180;
			
			public const int msg_SendNotifications = 2131690181;
			
			public const int msg_general = 2131690182;
			
			public const int msg_noschoolselect = 2131690183;
			
			public const int msg_ok = 2131690184;
			
			public const int msg_permission_desc_apNotify = 2131690185;
			
			public const int msg_permission_desc_apNotify_enable = 2131690186;
			
			public const int msg_permission_desc_baseindistrict = 2131690187;
			
			public const int msg_permission_desc_send_notify = 2131690188;
			
			public const int msg_schoolSignIn = 2131690189;
			
			public const int msg_select_psd = 2131690190;
			
			public const int my_school_grades = 2131690191;
			
			public const int name_format = 2131690192;
			
			public const int navigation_title_grades = 2131690193;
			
			public const int newIncidentPreviewHeaderLabel = 2131690194;
			
			public const int noDataFoundTitle = 2131690195;
			
			public const int no_Global_desc = 2131690196;
			
			public const int no_School_CID_1 = 2131690197;
			
			public const int no_School_desc = 2131690198;
			
			public const int no_contact_fields = 2131690199;
			
			public const int no_demographic_field = 2131690200;
			
			public const int no_district_notify_permission_title = 2131690201;
			
			public const int no_grade_level = 2131690202;
			
			public const int no_infraction_selected_warning = 2131690203;
			
			public const int no_more_places_selectable = 2131690204;
			
			public const int no_more_than_5_infraction_selectable = 2131690205;
			
			public const int no_more_than_5_selectable = 2131690206;
			
			public const int no_notification_desc = 2131690207;
			
			public const int no_notification_desc_state = 2131690208;
			
			public const int no_notification_title = 2131690209;
			
			public const int no_notification_title_state = 2131690210;
			
			public const int no_notify_access_desc = 2131690211;
			
			public const int no_notify_access_desc_state = 2131690212;
			
			public const int no_notify_access_title = 2131690213;
			
			public const int no_notify_access_title_state = 2131690214;
			
			public const int no_notify_permission_desc_state = 2131690215;
			
			public const int no_notify_permission_para1 = 2131690216;
			
			public const int no_notify_permission_para2 = 2131690217;
			
			public const int no_notify_permission_title = 2131690218;
			
			public const int no_notify_permission_title_state = 2131690219;
			
			public const int no_relations_available = 2131690220;
			
			public const int no_state_notify_permission_desc = 2131690221;
			
			public const int notPermitted = 2131690222;
			
			public const int notTriggered = 2131690223;
			
			public const int not_setting_personalemail = 2131690224;
			
			public const int not_setting_primaryemail = 2131690225;
			
			public const int not_setting_schoolemail = 2131690226;
			
			public const int notiSearchLoadingText = 2131690227;
			
			public const int notify_missed_alert = 2131690228;
			
			public const int notset_alternateemail = 2131690229;
			
			public const int notset_email = 2131690230;
			
			public const int notset_homephone = 2131690231;
			
			public const int notset_household_phone = 2131690232;
			
			public const int notset_office_phone = 2131690233;
			
			public const int notset_voice = 2131690234;
			
			public const int notsettings_mobile = 2131690235;
			
			public const int okText = 2131690236;
			
			public const int oops = 2131690237;
			
			public const int optp_invalid = 2131690238;
			
			public const int other = 2131690239;
			
			public const int otp_required = 2131690240;
			
			public const int overview = 2131690241;
			
			public const int permission_dateRange = 2131690242;
			
			public const int phone_text = 2131690243;
			
			public const int popup_demographics_fields_title = 2131690244;
			
			public const int popup_dialog_retry_message = 2131690245;
			
			public const int quarter_semester = 2131690246;
			
			public const int reminder_yes = 2131690247;
			
			public const int retry_alert = 2131690248;
			
			public const int retry_message_attendance = 2131690249;
			
			public const int schedule = 2131690250;
			
			public const int schedule_change_must_be_select_at_least_one_rotation = 2131690251;
			
			public const int schedule_settings_description = 2131690252;
			
			public const int schedule_settings_title = 2131690253;
			
			public const int schedule_title = 2131690254;
			
			public const int schools = 2131690255;
			
			public const int schoolspecific_staff_and_gardians_description_text = 2131690256;
			
			public const int schoolspecific_staff_and_gardians_text = 2131690257;
			
			public const int schoolspecific_staff_text = 2131690258;
			
			public const int schoolspecific_student_text = 2131690259;
			
			public const int section = 2131690260;
			
			public const int selectOneOrMoreMessage = 2131690261;
			
			public const int select_actions = 2131690262;
			
			public const int select_grade_level = 2131690263;
			
			public const int select_infraction = 2131690264;
			
			public const int select_notify_channel = 2131690265;
			
			public const int select_recordeing_alert = 2131690266;
			
			public const int select_relationship_text = 2131690267;
			
			public const int select_staffs = 2131690268;
			
			public const int selecterror = 2131690269;
			
			public const int selectgradelevel = 2131690270;
			
			public const int setting_deselect_grades = 2131690271;
			
			public const int setting_error_grade_update = 2131690272;
			
			public const int setting_error_name_redirect = 2131690273;
			
			public const int setting_grade_description = 2131690274;
			
			public const int setting_grades = 2131690275;
			
			public const int setting_num_of_grades = 2131690276;
			
			public const int setting_select_one = 2131690277;
			
			public const int settings = 2131690278;
			
			public const int settings_student_name = 2131690279;
			
			public const int sms = 2131690280;
			
			public const int somethingWentWrong = 2131690281;
			
			public const int somethingWentWrongNewIncident = 2131690282;
			
			public const int something_went_wrong = 2131690283;
			
			public const int staff_demo_graphics_setting_title = 2131690284;
			
			public const int staff_demo_graphics_settings = 2131690285;
			
			public const int staff_demo_select_more_than_one_message = 2131690286;
			
			public const int staff_name = 2131690287;
			
			public const int str_alert = 2131690288;
			
			public const int str_frmt_move_gp_fit = 2131690289;
			
			public const int str_frmt_try_again = 2131690290;
			
			public const int str_hideText = 2131690291;
			
			public const int str_showText = 2131690292;
			
			public const int string_error_message = 2131690293;
			
			public const int studentTimeline_somethingWentWrong = 2131690294;
			
			public const int student_demographic_field = 2131690295;
			
			public const int submittal_btnDelete = 2131690296;
			
			public const int submittal_btnSubmit = 2131690297;
			
			public const int submittal_deleteQuestion = 2131690298;
			
			public const int submittal_deletingIndent = 2131690299;
			
			public const int submittal_submitQuestion = 2131690300;
			
			public const int submittal_submittingIndent = 2131690301;
			
			public const int tabLayoutHistory = 2131690302;
			
			public const int tabLayoutTitleLookup = 2131690303;
			
			public const int tab_contact = 2131690304;
			
			public const int tab_demographic = 2131690305;
			
			public const int tab_details = 2131690306;
			
			public const int tab_draft = 2131690307;
			
			public const int tab_favorite = 2131690308;
			
			public const int tab_history = 2131690309;
			
			public const int tab_staff = 2131690310;
			
			public const int tab_student = 2131690311;
			
			public const int taking_attendance_title = 2131690312;
			
			public const int tardy = 2131690313;
			
			public const int text_alert = 2131690314;
			
			public const int text_alert_text = 2131690315;
			
			public const int text_easy_login = 2131690316;
			
			public const int text_file_already_uploaded = 2131690317;
			
			public const int text_file_uploaded = 2131690318;
			
			public const int text_hide = 2131690319;
			
			public const int text_max_file_exeed = 2131690320;
			
			public const int text_ok = 2131690321;
			
			public const int text_show = 2131690322;
			
			public const int text_total_size = 2131690323;
			
			public const int text_user_name_password = 2131690324;
			
			public const int text_welcome = 2131690325;
			
			public const int textandemails_text = 2131690326;
			
			public const int time_expired = 2131690327;
			
			public const int title_please_enter_all_fields = 2131690328;
			
			public const int title_rotations = 2131690329;
			
			public const int top_absences_list_title = 2131690330;
			
			public const int trigger = 2131690331;
			
			public const int two_af_factor_determination_title = 2131690332;
			
			public const int txtAlert = 2131690333;
			
			public const int txtGroupBy = 2131690334;
			
			public const int txtGroupByNeedToFirst = 2131690335;
			
			public const int txtNone = 2131690336;
			
			public const int txtStudentsTally = 2131690337;
			
			public const int txtThenBy = 2131690338;
			
			public const int txt_demo_no_student_card = 2131690339;
			
			public const int unable_to_fetch_data = 2131690340;
			
			public const int unavailable = 2131690341;
			
			public const int unexpectederromessage = 2131690342;
			
			public const int unsaved_selections_message = 2131690343;
			
			public const int validation = 2131690344;
			
			public const int validation_error = 2131690345;
			
			public const int view_permission_status = 2131690346;
			
			public const int voice_text = 2131690347;
			
			public const int whoops = 2131690348;
			
			public const int withSchoolSearch_Students = 2131690349;
			
			public const int withSchoolsearch_Contacts = 2131690350;
			
			public const int withSchoolsearch_Staff = 2131690351;
			
			public const int yourSchool = 2131690352;
			
			public const int yourattendnce = 2131690353;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
