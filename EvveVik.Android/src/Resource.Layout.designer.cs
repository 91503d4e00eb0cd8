namespace EvveVik.Android
{
    public partial class Resource
    {
        public partial class Id
        {
            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public class Integer
        {
            public const int abc_config_activityDefaultDur = 2131296256;
            public const int abc_config_activityShortDur = 2131296257;
            public const int app_bar_elevation_anim_duration = 2131296258;
            public const int bottom_sheet_slide_duration = 2131296259;
            public const int cancel_button_image_alpha = 2131296260;
            public const int config_tooltipAnimTime = 2131296261;
            public const int default_icon_animation_duration = 2131296262;
            public const int design_snackbar_text_max_lines = 2131296263;
            public const int design_tab_indicator_anim_duration_ms = 2131296264;
            public const int hide_password_duration = 2131296265;
            public const int mtrl_badge_max_character_count = 2131296266;
            public const int mtrl_btn_anim_delay_ms = 2131296267;
            public const int mtrl_btn_anim_duration_ms = 2131296268;
            public const int mtrl_calendar_header_orientation = 2131296269;
            public const int mtrl_calendar_selection_text_lines = 2131296270;
            public const int mtrl_calendar_year_selector_span = 2131296271;
            public const int mtrl_card_anim_delay_ms = 2131296272;
            public const int mtrl_card_anim_duration_ms = 2131296273;
            public const int mtrl_chip_anim_duration = 2131296274;
            public const int mtrl_tab_indicator_anim_duration_ms = 2131296275;
            public const int show_password_duration = 2131296276;
            public const int status_bar_notification_info_maxnum = 2131296277;

            static Integer()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer()
            {
            }
        }

        public class Interpolator
        {
            public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131361792;
            public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131361793;
            public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131361794;
            public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131361795;
            public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131361796;
            public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131361797;
            public const int fast_out_slow_in = 2131361798;
            public const int mtrl_fast_out_linear_in = 2131361799;
            public const int mtrl_fast_out_slow_in = 2131361800;
            public const int mtrl_linear = 2131361801;
            public const int mtrl_linear_out_slow_in = 2131361802;

            static Interpolator()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Interpolator()
            {
            }
        }

        public class Layout
        {
            public const int abc_action_bar_title_item = 2131427328;
            public const int abc_action_bar_up_container = 2131427329;
            public const int abc_action_menu_item_layout = 2131427330;
            public const int abc_action_menu_layout = 2131427331;
            public const int abc_action_mode_bar = 2131427332;
            public const int abc_action_mode_close_item_material = 2131427333;
            public const int abc_activity_chooser_view = 2131427334;
            public const int abc_activity_chooser_view_list_item = 2131427335;
            public const int abc_alert_dialog_button_bar_material = 2131427336;
            public const int abc_alert_dialog_material = 2131427337;
            public const int abc_alert_dialog_title_material = 2131427338;
            public const int abc_cascading_menu_item_layout = 2131427339;
            public const int abc_dialog_title_material = 2131427340;
            public const int abc_expanded_menu_layout = 2131427341;
            public const int abc_list_menu_item_checkbox = 2131427342;
            public const int abc_list_menu_item_icon = 2131427343;
            public const int abc_list_menu_item_layout = 2131427344;
            public const int abc_list_menu_item_radio = 2131427345;
            public const int abc_popup_menu_header_item_layout = 2131427346;
            public const int abc_popup_menu_item_layout = 2131427347;
            public const int abc_screen_content_include = 2131427348;
            public const int abc_screen_simple = 2131427349;
            public const int abc_screen_simple_overlay_action_mode = 2131427350;
            public const int abc_screen_toolbar = 2131427351;
            public const int abc_search_dropdown_item_icons_2line = 2131427352;
            public const int abc_search_view = 2131427353;
            public const int abc_select_dialog_material = 2131427354;
            public const int abc_tooltip = 2131427355;
            public const int activity_schedule = 2131427356;
            public const int activity_staff_demofields_selection = 2131427357;
            public const int activity_student_setting = 2131427358;
            public const int activity_sub_schedule_setting = 2131427359;
            public const int activity_two_factor_auth = 2131427360;
            public const int adapter_course_attendance = 2131427362;
            public const int adapter_course_att_comment = 2131427361;
            public const int adapter_file_attach = 2131427363;
            public const int adapter_gpa = 2131427364;
            public const int adapter_grade_list_notify = 2131427365;
            public const int adapter_grade_marking = 2131427366;
            public const int adapter_incident_action_preview = 2131427367;
            public const int adapter_incident_preview = 2131427368;
            public const int adapter_infraction_selected = 2131427369;
            public const int adapter_places = 2131427370;
            public const int adapter_quick_search = 2131427371;
            public const int adapter_selected_actions = 2131427372;
            public const int adapter_setting = 2131427373;
            public const int adapter_staff_checkbox = 2131427374;
            public const int adapter_staff_delete = 2131427375;
            public const int adapter_staff_incident_preview = 2131427376;
            public const int adapter_student_list = 2131427377;
            public const int adapter_submittal = 2131427378;
            public const int adapter_tally_child = 2131427379;
            public const int adapter_tally_parent = 2131427380;
            public const int AddIncidentLayout = 2131427381;
            public const int AppLoginLayout = 2131427382;
            public const int AttendanceDateRangeLayout = 2131427384;
            public const int AttendanceLayout = 2131427385;
            public const int AttendanceMainItem = 2131427386;
            public const int AttendanceNestedItem = 2131427387;
            public const int AttendanceSettingsLayout = 2131427388;
            public const int attendance_gradelevel_activity = 2131427383;
            public const int browser_actions_context_menu_page = 2131427389;
            public const int browser_actions_context_menu_row = 2131427390;
            public const int calendar_agenda_appointment_view = 2131427391;
            public const int calendar_agenda_day_view = 2131427392;
            public const int calendar_agenda_month_view = 2131427393;
            public const int calendar_agenda_sticky_header_separator = 2131427394;
            public const int calendar_agenda_sticky_header_view = 2131427395;
            public const int calendar_agenda_week_view = 2131427396;
            public const int calendar_all_day_event_view = 2131427397;
            public const int calendar_day_event_view = 2131427398;
            public const int CommentField_Item = 2131427399;
            public const int ContactAndRelationLayout = 2131427401;
            public const int ContactAndRelation_Items = 2131427400;
            public const int CourseGradesGridItem = 2131427402;
            public const int CourseGradesLayout = 2131427403;
            public const int CourseGradesMainItem = 2131427404;
            public const int CourseMPDetailsGriditem = 2131427405;
            public const int CourseMPDetailsItem = 2131427406;
            public const int CourseMPDetailsLayout = 2131427407;
            public const int CustomTabItem = 2131427409;
            public const int custom_dialog = 2131427408;
            public const int dailog_gpa = 2131427410;
            public const int DailyAttendanceItem = 2131427412;
            public const int DailyAttendanceLayout = 2131427413;
            public const int DailyAttendanceTabContent = 2131427414;
            public const int DailyAttendanceTabItem = 2131427415;
            public const int DailyIncidentsItem = 2131427416;
            public const int DailyIncidentsLayout = 2131427417;
            public const int daily_attendance_fragment = 2131427411;
            public const int DashboardIncidentsItem = 2131427418;
            public const int DashboardLayout = 2131427419;
            public const int data_form_autocomplete_editor = 2131427420;
            public const int data_form_checkbox_editor = 2131427421;
            public const int data_form_date_editor = 2131427422;
            public const int data_form_decimal_editor = 2131427423;
            public const int data_form_default_group_layout = 2131427424;
            public const int data_form_editor_header_layout_1 = 2131427425;
            public const int data_form_editor_header_layout_2 = 2131427426;
            public const int data_form_editor_layout_1 = 2131427427;
            public const int data_form_editor_layout_2 = 2131427428;
            public const int data_form_editor_validation_layout_1 = 2131427429;
            public const int data_form_expandable_group_layout = 2131427430;
            public const int data_form_group_layout = 2131427431;
            public const int data_form_integer_editor = 2131427432;
            public const int data_form_linear_layout = 2131427433;
            public const int data_form_list_editor = 2131427434;
            public const int data_form_list_editor_item = 2131427435;
            public const int data_form_number_picker = 2131427436;
            public const int data_form_radio_group_editor = 2131427438;
            public const int data_form_rad_autocomplete_editor = 2131427437;
            public const int data_form_root_layout = 2131427439;
            public const int data_form_seek_bar_editor = 2131427440;
            public const int data_form_segmented_editor = 2131427441;
            public const int data_form_spinner_editor = 2131427442;
            public const int data_form_spinner_item = 2131427443;
            public const int data_form_switch_editor = 2131427444;
            public const int data_form_text_editor = 2131427445;
            public const int data_form_text_viewer = 2131427446;
            public const int data_form_time_editor = 2131427447;
            public const int data_form_toggle_button_editor = 2131427448;
            public const int default_tooltip_content = 2131427449;
            public const int default_tooltip_ohlc_content = 2131427450;
            public const int default_tooltip_scatter_bubble_content = 2131427451;
            public const int default_tooltip_scatter_content = 2131427452;
            public const int default_trackball_content = 2131427453;
            public const int default_trackball_item_content = 2131427454;
            public const int DemographicsAndContactFieldLayout = 2131427456;
            public const int DemographicsAndContactItem = 2131427457;
            public const int DemographicsContactTabContent = 2131427458;
            public const int DemographicsEmergencyContactItem = 2131427459;
            public const int DemographicsEmergencyContactPopUp = 2131427460;
            public const int DemographicsEmergencyItem = 2131427461;
            public const int DemographicsLayout = 2131427462;
            public const int DemographicsMainItem = 2131427463;
            public const int DemographicsNestedItem = 2131427464;
            public const int DemographicsSettingsLayout = 2131427466;
            public const int DemographicsSettings_Item = 2131427465;
            public const int DemographicsStudentTabContent = 2131427467;
            public const int Demo_setting_popup = 2131427455;
            public const int design_bottom_navigation_item = 2131427468;
            public const int design_bottom_sheet_dialog = 2131427469;
            public const int design_layout_snackbar = 2131427470;
            public const int design_layout_snackbar_include = 2131427471;
            public const int design_layout_tab_icon = 2131427472;
            public const int design_layout_tab_text = 2131427473;
            public const int design_menu_item_action_area = 2131427474;
            public const int design_navigation_item = 2131427475;
            public const int design_navigation_item_header = 2131427476;
            public const int design_navigation_item_separator = 2131427477;
            public const int design_navigation_item_subheader = 2131427478;
            public const int design_navigation_menu = 2131427479;
            public const int design_navigation_menu_item = 2131427480;
            public const int design_text_input_end_icon = 2131427481;
            public const int design_text_input_start_icon = 2131427482;
            public const int DialogIncidentDetails = 2131427489;
            public const int dialog_add_teacher = 2131427483;
            public const int dialog_attachment = 2131427484;
            public const int dialog_field_selection = 2131427485;
            public const int dialog_grade_gpa = 2131427486;
            public const int dialog_select_infractions = 2131427487;
            public const int dialog_unsaved = 2131427488;
            public const int DisciplineAdapterLayout = 2131427490;
            public const int DisciplineIncidentItem = 2131427491;
            public const int DisciplineIncidentsLayout = 2131427492;
            public const int DisciplineIncidentSubmittalItem = 2131427493;
            public const int DisciplineLayout = 2131427494;
            public const int DisciplinePenaltyItem = 2131427495;
            public const int DisciplinePenaltyLayout = 2131427496;
            public const int drawer_blur_fade_layer = 2131427497;
            public const int FieldSelectionItem = 2131427498;
            public const int FingerPrintDialog = 2131427499;
            public const int fragment_coursemp_details = 2131427501;
            public const int fragment_course_grade = 2131427500;
            public const int fragment_daily_attendance = 2131427502;
            public const int fragment_day_schedule = 2131427503;
            public const int fragment_incident_submittal = 2131427504;
            public const int fragment_mpskill = 2131427505;
            public const int Fragment_NotifyPagerItem = 2131427508;
            public const int Fragment_NotifyTabContent = 2131427509;
            public const int Fragment_NotifyTabs = 2131427510;
            public const int fragment_notify_fav = 2131427506;
            public const int fragment_notify_setting = 2131427507;
            public const int fragment_school_selection = 2131427511;
            public const int Fragment_SingleLineNotifyPagerItem = 2131427512;
            public const int fragment_student_contact = 2131427513;
            public const int fragment_student_staff_details = 2131427514;
            public const int fragment_temp = 2131427515;
            public const int GradeAndCommentFieldlayout = 2131427516;
            public const int GradeField_Item = 2131427517;
            public const int GradeLevelLayout = 2131427518;
            public const int GradeSelectionListItem = 2131427519;
            public const int GradeSettingsLayout = 2131427520;
            public const int GradesItem = 2131427521;
            public const int GradesLayout = 2131427522;
            public const int GradesList_placeholder = 2131427523;
            public const int HomeLayout = 2131427525;
            public const int HomeTab_Shimmer_Layout = 2131427526;
            public const int Home_Tabs_NoData = 2131427524;
            public const int ImageActionSheet = 2131427527;
            public const int IncidentBlockItem = 2131427528;
            public const int IncidentEditOptions = 2131427529;
            public const int IncidentGridAttachItem = 2131427530;
            public const int IncidentHistoryFragmentLayout = 2131427531;
            public const int IncidentPictureGridItem = 2131427532;
            public const int IncidentPopupLayout = 2131427533;
            public const int IncidentPreviewActionItem = 2131427534;
            public const int IncidentPreviewInfractionItem = 2131427535;
            public const int IncidentPreviewLayout = 2131427536;
            public const int IncidentPreviewPictureGridItem = 2131427537;
            public const int IncidentPreviewStudentItem = 2131427538;
            public const int IncidentStudentItem = 2131427539;
            public const int IncidentStudentPopupItem = 2131427540;
            public const int IndividualStudentGradeItem = 2131427541;
            public const int IndividualStudentItem = 2131427542;
            public const int IndividualStudentLayout = 2131427543;
            public const int IndividualStudentList_placeholder = 2131427544;
            public const int inline_event = 2131427545;
            public const int LargePhotoLayout = 2131427546;
            public const int layout_calender = 2131427547;
            public const int layout_child_demo = 2131427548;
            public const int layout_header_with_back = 2131427549;
            public const int layout_header_with_done = 2131427550;
            public const int layout_parent_demo = 2131427551;
            public const int layout_school_header = 2131427552;
            public const int layout_school_selection = 2131427553;
            public const int layout_tab_mpskill = 2131427554;
            public const int layout_tab_selected = 2131427555;
            public const int legend_item_view = 2131427556;
            public const int LoginLayout = 2131427557;
            public const int LogoutPopup = 2131427558;
            public const int MoreMainLayout = 2131427559;
            public const int mtrl_alert_dialog = 2131427560;
            public const int mtrl_alert_dialog_actions = 2131427561;
            public const int mtrl_alert_dialog_title = 2131427562;
            public const int mtrl_alert_select_dialog_item = 2131427563;
            public const int mtrl_alert_select_dialog_multichoice = 2131427564;
            public const int mtrl_alert_select_dialog_singlechoice = 2131427565;
            public const int mtrl_calendar_day = 2131427566;
            public const int mtrl_calendar_days_of_week = 2131427568;
            public const int mtrl_calendar_day_of_week = 2131427567;
            public const int mtrl_calendar_horizontal = 2131427569;
            public const int mtrl_calendar_month = 2131427570;
            public const int mtrl_calendar_months = 2131427573;
            public const int mtrl_calendar_month_labeled = 2131427571;
            public const int mtrl_calendar_month_navigation = 2131427572;
            public const int mtrl_calendar_vertical = 2131427574;
            public const int mtrl_calendar_year = 2131427575;
            public const int mtrl_layout_snackbar = 2131427576;
            public const int mtrl_layout_snackbar_include = 2131427577;
            public const int mtrl_picker_actions = 2131427578;
            public const int mtrl_picker_dialog = 2131427579;
            public const int mtrl_picker_fullscreen = 2131427580;
            public const int mtrl_picker_header_dialog = 2131427581;
            public const int mtrl_picker_header_fullscreen = 2131427582;
            public const int mtrl_picker_header_selection_text = 2131427583;
            public const int mtrl_picker_header_title_text = 2131427584;
            public const int mtrl_picker_header_toggle = 2131427585;
            public const int mtrl_picker_text_input_date = 2131427586;
            public const int mtrl_picker_text_input_date_range = 2131427587;
            public const int navigation_drawer_content = 2131427588;
            public const int navigation_item_view = 2131427589;
            public const int NonAuthenticatedUserDialog = 2131427590;
            public const int notification_action = 2131427591;
            public const int notification_action_tombstone = 2131427592;
            public const int notification_media_action = 2131427593;
            public const int notification_media_cancel_action = 2131427594;
            public const int notification_template_big_media = 2131427595;
            public const int notification_template_big_media_custom = 2131427596;
            public const int notification_template_big_media_narrow = 2131427597;
            public const int notification_template_big_media_narrow_custom = 2131427598;
            public const int notification_template_custom_big = 2131427599;
            public const int notification_template_icon_group = 2131427600;
            public const int notification_template_lines_media = 2131427601;
            public const int notification_template_media = 2131427602;
            public const int notification_template_media_custom = 2131427603;
            public const int notification_template_part_chronometer = 2131427604;
            public const int notification_template_part_time = 2131427605;
            public const int NotifyMainLayout = 2131427607;
            public const int NotifySchoolSelect = 2131427608;
            public const int NotifySchoolSelect_Item = 2131427609;
            public const int NotifySchoolSelect_Popup = 2131427610;
            public const int NotifySendToStaticLayout = 2131427613;
            public const int NotifySendTo_Item = 2131427611;
            public const int NotifySendTo_Item_Heading = 2131427612;
            public const int NotifySettingsLayout = 2131427618;
            public const int NotifySettings_Items = 2131427614;
            public const int NotifySettings_items_heading = 2131427615;
            public const int NotifySettings_Tabs = 2131427616;
            public const int NotifySettings_Tabs_Content = 2131427617;
            public const int NotifySummaryLayout = 2131427623;
            public const int NotifySummary_Popup = 2131427619;
            public const int NotifySummary_Popup_header_Item = 2131427620;
            public const int NotifySummary_popup_item = 2131427621;
            public const int NotifySummary_SendPopup = 2131427622;
            public const int Notify_New = 2131427606;
            public const int number_picker = 2131427624;
            public const int ohlc_trackball_item_content = 2131427625;
            public const int on_demand_automatic = 2131427626;
            public const int on_demand_manual = 2131427627;
            public const int Placeholder_HomeTabs = 2131427628;
            public const int popup_event = 2131427629;
            public const int popup_login_options = 2131427630;
            public const int radchartbase = 2131427631;
            public const int radlegendcontrol = 2131427632;
            public const int range_trackball_item_content = 2131427633;
            public const int RecordingItem = 2131427635;
            public const int RecordingLayout = 2131427636;
            public const int Recording_List_Placeholder = 2131427634;
            public const int Rotation_popup_item = 2131427637;
            public const int Rotation_popup_layout = 2131427638;
            public const int ScheduleContent = 2131427639;
            public const int ScheduleLayout = 2131427640;
            public const int ScheduleMainItem = 2131427641;
            public const int SchoolListItems = 2131427642;
            public const int scrollview_scrollbars = 2131427643;
            public const int SearchField_item = 2131427644;
            public const int SearchField_Popup = 2131427645;
            public const int SearchLayout = 2131427646;
            public const int SearchResultHeaderItem = 2131427647;
            public const int SearchResultItem = 2131427648;
            public const int searchResultLayout = 2131427649;
            public const int SearchStudentLayout = 2131427650;
            public const int select_dialog_item_material = 2131427651;
            public const int select_dialog_multichoice_material = 2131427652;
            public const int select_dialog_singlechoice_material = 2131427653;
            public const int SettingGradeLevelLayout = 2131427654;
            public const int SettingsGradeLevelAdapterLayout = 2131427655;
            public const int SettingsLayout = 2131427656;
            public const int SettingsNameFormatAdapterLayout = 2131427657;
            public const int SettingsNameFormatLayout = 2131427658;
            public const int simple_empty_content = 2131427659;
            public const int simple_group_header_item = 2131427660;
            public const int simple_list_item = 2131427661;
            public const int splash_screen_view = 2131427662;
            public const int StaffDemographicsUI = 2131427664;
            public const int StaffListLayout = 2131427665;
            public const int Staff_Shimmer_Layout = 2131427663;
            public const int StudentAndStaffDetailsLayout = 2131427666;
            public const int StudentContactMainAdapter = 2131427667;
            public const int StudentContactsFragment = 2131427668;
            public const int StudentInfoFragment = 2131427669;
            public const int StudentTallyItem = 2131427670;
            public const int StudentTallyLayout = 2131427671;
            public const int StudentTallyNestedItem = 2131427672;
            public const int suggestion_item_layout = 2131427673;
            public const int support_simple_spinner_dropdown_item = 2131427674;
            public const int TabItemText = 2131427676;
            public const int tab_item_view = 2131427675;
            public const int test_action_chip = 2131427677;
            public const int test_design_checkbox = 2131427678;
            public const int test_reflow_chipgroup = 2131427679;
            public const int test_toolbar = 2131427680;
            public const int test_toolbar_custom_background = 2131427681;
            public const int test_toolbar_elevation = 2131427682;
            public const int test_toolbar_surface = 2131427683;
            public const int text_view_without_line_height = 2131427688;
            public const int text_view_with_line_height_from_appearance = 2131427684;
            public const int text_view_with_line_height_from_layout = 2131427685;
            public const int text_view_with_line_height_from_style = 2131427686;
            public const int text_view_with_theme_line_height = 2131427687;
            public const int tooltip_container = 2131427689;
            public const int trackball_container = 2131427690;
            public const int trial_message = 2131427691;
            public const int WebviewLayout = 2131427692;
            public const int AFCoursesDetailsMainPeriodes = 2131427693;
            public const int GradeListRow = 2131427694;
            public const int GradeSettingsActivity = 2131427695;
            public const int GradesAdapter = 2131427696;
            public const int GroupBy = 2131427697;
            public const int IncidentHistoryLayout = 2131427698;
            public const int IndividualGradeStaffListRow = 2131427699;
            public const int PopupSelectListForIncident = 2131427700;
            public const int SearchResult = 2131427701;
            public const int StaffGradeFieldSelection = 2131427702;
            public const int StudentDetailsRow = 2131427703;
            public const int StudentListRow = 2131427704;
            public const int activityContactsAndRelation = 2131427705;
            public const int activityCourseGrades = 2131427706;
            public const int activity_2af = 2131427707;
            public const int activity_AttandanceSettings = 2131427708;
            public const int activity_add_new_incident = 2131427709;
            public const int activity_app_login = 2131427710;
            public const int activity_attendance_date_range = 2131427711;
            public const int activity_dailydetails = 2131427712;
            public const int activity_file_list = 2131427713;
            public const int activity_generic_student_list = 2131427714;
            public const int activity_home = 2131427715;
            public const int activity_incident_preview_layout = 2131427716;
            public const int activity_individualstaff = 2131427717;
            public const int activity_notification_summary = 2131427718;
            public const int activity_notify_new = 2131427719;
            public const int activity_notify_school_select = 2131427720;
            public const int activity_schedule_Sub_Setting = 2131427721;
            public const int activity_setting_generic = 2131427722;
            public const int activity_setting_grade = 2131427723;
            public const int activity_settings = 2131427724;
            public const int activity_settings_nameformat = 2131427725;
            public const int activity_student_and_staff_details = 2131427726;
            public const int activity_students = 2131427727;
            public const int activity_webview = 2131427728;
            public const int adapter_attendance_detail = 2131427729;
            public const int adapter_attendance_main = 2131427730;
            public const int adapter_comment_list_view = 2131427731;
            public const int adapter_course_grade_h_item = 2131427732;
            public const int adapter_daily_attendance = 2131427733;
            public const int adapter_date_range_list = 2131427734;
            public const int adapter_demographicsmain = 2131427735;
            public const int adapter_filter_notify_layout = 2131427736;
            public const int adapter_header_notify = 2131427737;
            public const int adapter_notifysettings = 2131427738;
            public const int adapter_popup_notifySendTo = 2131427739;
            public const int adapter_search_result_view = 2131427740;
            public const int adapter_select_staff_type_header = 2131427741;
            public const int alertdialog_Logout = 2131427742;
            public const int apiretry = 2131427743;
            public const int attendance_layout = 2131427744;
            public const int baseListLayout = 2131427745;
            public const int bulkcontacts = 2131427746;
            public const int cardview_schedule_item = 2131427747;
            public const int cell_course_mp_details = 2131427748;
            public const int chart_dialog_layout = 2131427749;
            public const int custom_notification_summarypopup = 2131427750;
            public const int custom_notificationsummarypopup = 2131427751;
            public const int daily_dashboard_atten_ae = 2131427752;
            public const int dashboard_category_item = 2131427753;
            public const int demo_and_contact_fields_layout = 2131427754;
            public const int demo_settings_layout = 2131427755;
            public const int demographic_field = 2131427756;
            public const int demographics_layout = 2131427757;
            public const int dialog_fingerprint = 2131427758;
            public const int dialog_groupby = 2131427759;
            public const int dialog_search_filter = 2131427760;
            public const int discipline_item = 2131427761;
            public const int discipline_item_group = 2131427762;
            public const int discipline_penalty_layout = 2131427763;
            public const int fileviewlayout = 2131427764;
            public const int frag_more = 2131427765;
            public const int fragmentTemp = 2131427766;
            public const int fragment_attendence_list = 2131427767;
            public const int fragment_course_mp_details = 2131427768;
            public const int fragment_daily_code = 2131427769;
            public const int fragment_dashboard = 2131427770;
            public const int fragment_gallery = 2131427771;
            public const int fragment_incidents_detail = 2131427772;
            public const int fragment_incidents_submittal = 2131427773;
            public const int fragment_notify_history = 2131427774;
            public const int fragment_notify_main = 2131427775;
            public const int fragment_notify_settings = 2131427776;
            public const int fragment_schoolselection = 2131427777;
            public const int fragment_staff_student_search = 2131427778;
            public const int fragment_student_staff_profile = 2131427779;
            public const int fragment_studenttally = 2131427780;
            public const int generic_dialog_layout = 2131427781;
            public const int generic_list_item_base_with_checkbox = 2131427782;
            public const int gpa_and_credit_item = 2131427783;
            public const int grade_and_comment_field_layout = 2131427784;
            public const int grade_and_comment_grid_item = 2131427785;
            public const int grade_level_item = 2131427786;
            public const int grade_marking_row = 2131427787;
            public const int grades_fragment = 2131427788;
            public const int incident_base_view = 2131427789;
            public const int infraction_list = 2131427790;
            public const int item_key_pair_value = 2131427791;
            public const int item_nodata_holder = 2131427792;
            public const int item_notification_single_line = 2131427793;
            public const int item_notify_holder = 2131427794;
            public const int item_searchresult = 2131427795;
            public const int item_submittal = 2131427796;
            public const int layout_action_taken_for_detail_view = 2131427797;
            public const int layout_appLock = 2131427798;
            public const int layout_infraction_for_detail_view = 2131427799;
            public const int layout_notify_school_select_content = 2131427800;
            public const int layout_school_content_header_view = 2131427801;
            public const int layout_school_notification_content_school_individual_staff = 2131427802;
            public const int layout_search_grades = 2131427803;
            public const int layout_search_result = 2131427804;
            public const int layout_staff_selection_report = 2131427805;
            public const int list_item_setting = 2131427806;
            public const int login_activity = 2131427807;
            public const int modal_bottomsheet_item = 2131427808;
            public const int mp_skill_layout = 2131427809;
            public const int name_format_item = 2131427810;
            public const int notificationsettings = 2131427811;
            public const int notifysetting_header = 2131427812;
            public const int others_search_alert_layout = 2131427813;
            public const int popup_unsavedchanges = 2131427814;
            public const int recordinglist = 2131427815;
            public const int row_grade_marking_period = 2131427816;
            public const int row_item_childtwo = 2131427817;
            public const int row_item_parent = 2131427818;
            public const int rowitem_notifysettings = 2131427819;
            public const int rowitem_recording = 2131427820;
            public const int rowitem_schoollist = 2131427821;
            public const int schedule_fragment = 2131427822;
            public const int schedule_rotation = 2131427823;
            public const int schedule_rotation_item = 2131427824;
            public const int schoolselect_password_dialogue = 2131427825;
            public const int schoolsignin = 2131427826;
            public const int searchFragment = 2131427827;
            public const int search_emergency_contact_popup = 2131427828;
            public const int search_emergency_content = 2131427829;
            public const int search_emergency_popup_field = 2131427830;
            public const int search_info_nested = 2131427831;
            public const int search_search_fields = 2131427832;
            public const int selected_staff_base_view = 2131427833;
            public const int sendtoselection = 2131427834;
            public const int staffDemographics = 2131427835;
            public const int student_group_item = 2131427836;
            public const int student_list_item = 2131427837;
            public const int student_search_item = 2131427838;
            public const int student_staff_gradebook_fragment_details = 2131427839;
            public const int student_staff_gradebook_key_pair_value_item = 2131427840;
            public const int student_tally_list_item = 2131427841;
            public const int studentincidents_row_1 = 2131427842;
            public const int studentlist_item = 2131427843;
            public const int studenttally_list_group = 2131427844;
            public const int studenttally_list_item = 2131427845;
            public const int tabLayoutWithSetting = 2131427846;
            public const int tabStudentContact = 2131427847;
            public const int tab_cell = 2131427848;
            public const int tab_item_mp_grade = 2131427849;
            public const int tabview = 2131427850;
            public const int withSwipeRefrestRecycler = 2131427851;

            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }

        public class Menu
        {
            public const int bottom_navigation_main = 2131492864;
            public const int search_active_inactive = 2131492865;
            public const int search_staff_student_status_popup_menu = 2131492866;

            static Menu()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Menu()
            {
            }
        }

        public class Mipmap
        {
            public const int appicon = 2131558400;
            public const int appicon_round = 2131558401;
            public const int ic_launcher = 2131558402;
            public const int ic_launcher_foreground = 2131558403;
            public const int ic_launcher_round = 2131558404;

            static Mipmap()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Mipmap()
            {
            }
        }

        public class Plurals
        {
            public const int mtrl_badge_content_description = 2131623936;

            static Plurals()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Plurals()
            {
            }
        }
    }
}
