#pragma warning disable 1591

namespace EvveVik.Android
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.8.165")]
	public partial class Resource
	{
		public class Drawable
		{
			
			public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
			
			public const int abc_action_bar_item_background_material = 2131165191;
			
			public const int abc_btn_borderless_material = 2131165192;
			
			public const int abc_btn_check_material = 2131165193;
			
			public const int abc_btn_check_material_anim = 2131165194;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2131165195;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2131165196;
			
			public const int abc_btn_colored_material = 2131165197;
			
			public const int abc_btn_default_mtrl_shape = 2131165198;
			
			public const int abc_btn_radio_material = 2131165199;
			
			public const int abc_btn_radio_material_anim = 2131165200;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2131165201;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2131165202;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131165203;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131165204;
			
			public const int abc_cab_background_internal_bg = 2131165205;
			
			public const int abc_cab_background_top_material = 2131165206;
			
			public const int abc_cab_background_top_mtrl_alpha = 2131165207;
			
			public const int abc_control_background_material = 2131165208;
			
			public const int abc_dialog_material_background = 2131165209;
			
			public const int abc_edit_text_material = 2131165210;
			
			public const int abc_ic_ab_back_material = 2131165211;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2131165212;
			
			public const int abc_ic_clear_material = 2131165213;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131165214;
			
			public const int abc_ic_go_search_api_material = 2131165215;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165216;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2131165217;
			
			public const int abc_ic_menu_overflow_material = 2131165218;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165219;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131165220;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2131165221;
			
			public const int abc_ic_search_api_material = 2131165222;
			
			public const int abc_ic_voice_search_api_material = 2131165223;
			
			public const int abc_item_background_holo_dark = 2131165224;
			
			public const int abc_item_background_holo_light = 2131165225;
			
			public const int abc_list_divider_material = 2131165226;
			
			public const int abc_list_divider_mtrl_alpha = 2131165227;
			
			public const int abc_list_focused_holo = 2131165228;
			
			public const int abc_list_longpressed_holo = 2131165229;
			
			public const int abc_list_pressed_holo_dark = 2131165230;
			
			public const int abc_list_pressed_holo_light = 2131165231;
			
			public const int abc_list_selector_background_transition_holo_dark = 2131165232;
			
			public const int abc_list_selector_background_transition_holo_light = 2131165233;
			
			public const int abc_list_selector_disabled_holo_dark = 2131165234;
			
			public const int abc_list_selector_disabled_holo_light = 2131165235;
			
			public const int abc_list_selector_holo_dark = 2131165236;
			
			public const int abc_list_selector_holo_light = 2131165237;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131165238;
			
			public const int abc_popup_background_mtrl_mult = 2131165239;
			
			public const int abc_ratingbar_indicator_material = 2131165240;
			
			public const int abc_ratingbar_material = 2131165241;
			
			public const int abc_ratingbar_small_material = 2131165242;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2131165243;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165244;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165245;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2131165246;
			
			public const int abc_scrubber_track_mtrl_alpha = 2131165247;
			
			public const int abc_seekbar_thumb_material = 2131165248;
			
			public const int abc_seekbar_tick_mark_material = 2131165249;
			
			public const int abc_seekbar_track_material = 2131165250;
			
			public const int abc_spinner_mtrl_am_alpha = 2131165251;
			
			public const int abc_spinner_textfield_background_material = 2131165252;
			
			public const int abc_star_black_48dp = 2131165253;
			
			public const int abc_star_half_black_48dp = 2131165254;
			
			public const int abc_switch_thumb_material = 2131165255;
			
			public const int abc_switch_track_mtrl_alpha = 2131165256;
			
			public const int abc_tab_indicator_material = 2131165257;
			
			public const int abc_tab_indicator_mtrl_alpha = 2131165258;
			
			public const int abc_textfield_activated_mtrl_alpha = 2131165263;
			
			public const int abc_textfield_default_mtrl_alpha = 2131165264;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2131165265;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2131165266;
			
			public const int abc_textfield_search_material = 2131165267;
			
			public const int abc_text_cursor_material = 2131165259;
			
			public const int abc_text_select_handle_left_mtrl = 2131165260;
			
			public const int abc_text_select_handle_middle_mtrl = 2131165261;
			
			public const int abc_text_select_handle_right_mtrl = 2131165262;
			
			public const int abc_vector_test = 2131165268;
			
			public const int about_us = 2131165269;
			
			public const int addItem_icon = 2131165270;
			
			public const int APLogo = 2131165271;
			
			public const int attach_icon = 2131165278;
			
			public const int Attendance_icon = 2131165279;
			
			public const int att_date_pink = 2131165272;
			
			public const int att_round_blue = 2131165273;
			
			public const int att_round_green = 2131165274;
			
			public const int att_round_grey = 2131165275;
			
			public const int att_round_pink = 2131165276;
			
			public const int att_round_yellow = 2131165277;
			
			public const int autocomplete_bg_active = 2131165280;
			
			public const int autocomplete_bg_normal = 2131165281;
			
			public const int autocomplete_default_background = 2131165282;
			
			public const int autocomplete_focusable_bg = 2131165283;
			
			public const int avd_hide_password = 2131165284;
			
			public const int avd_show_password = 2131165285;
			
			public const int back_arrow = 2131165286;
			
			public const int bg_blue_all_round = 2131165287;
			
			public const int bg_blue_left_round = 2131165288;
			
			public const int bg_blue_right_round = 2131165289;
			
			public const int bg_edittext = 2131165290;
			
			public const int bg_profile_round = 2131165291;
			
			public const int bg_dralevik_blue_all_round = 2131165293;
			
			public const int bg_red_all_round = 2131165292;
			
			public const int bg_tab = 2131165294;
			
			public const int bg_tab_blue = 2131165295;
			
			public const int bg_tab_main = 2131165296;
			
			public const int bg_white_round = 2131165297;
			
			public const int bg_white_round_bottom = 2131165298;
			
			public const int bg_white_round_top = 2131165299;
			
			public const int bg_white_squre = 2131165300;
			
			public const int bg_yellow_round = 2131165301;
			
			public const int blue_button = 2131165302;
			
			public const int Blue_Shadow = 2131165303;
			
			public const int border = 2131165304;
			
			public const int bottom_bar_shadow = 2131165305;
			
			public const int btn_bg_blue = 2131165306;
			
			public const int btn_checkbox_checked_mtrl = 2131165307;
			
			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131165308;
			
			public const int btn_checkbox_unchecked_mtrl = 2131165309;
			
			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131165310;
			
			public const int btn_radio_off_mtrl = 2131165311;
			
			public const int btn_radio_off_to_on_mtrl_animation = 2131165312;
			
			public const int btn_radio_on_mtrl = 2131165313;
			
			public const int btn_radio_on_to_off_mtrl_animation = 2131165314;
			
			public const int camera_icon = 2131165315;
			
			public const int cancel = 2131165316;
			
			public const int cancel_icon_blue = 2131165317;
			
			public const int checkbox_green_selector = 2131165318;
			
			public const int circle_Background = 2131165319;
			
			public const int Circular_Background = 2131165320;
			
			public const int circular_old = 2131165321;
			
			public const int clock_icon = 2131165322;
			
			public const int close_icon = 2131165323;
			
			public const int cloud = 2131165324;
			
			public const int cloudy_round_border = 2131165325;
			
			public const int color_cursor = 2131165326;
			
			public const int color_cursor_black = 2131165327;
			
			public const int compat_splash_screen = 2131165328;
			
			public const int compat_splash_screen_no_icon_background = 2131165329;
			
			public const int DailyAttendance_ProgressBar = 2131165330;
			
			public const int dashboard_icon = 2131165331;
			
			public const int dataform_number_picker_background = 2131165337;
			
			public const int data_form_invalid_background = 2131165332;
			
			public const int data_form_invalid_icon = 2131165333;
			
			public const int data_form_list_item_states = 2131165334;
			
			public const int data_form_valid_background = 2131165335;
			
			public const int data_form_valid_icon = 2131165336;
			
			public const int deleteButton = 2131165338;
			
			public const int Demographics_icon = 2131165339;
			
			public const int design_bottom_navigation_item_background = 2131165340;
			
			public const int design_fab_background = 2131165341;
			
			public const int design_ic_visibility = 2131165342;
			
			public const int design_ic_visibility_off = 2131165343;
			
			public const int design_password_eye = 2131165344;
			
			public const int design_snackbar_background = 2131165345;
			
			public const int Dial_Circle_Icon = 2131165346;
			
			public const int Discipline_icon = 2131165347;
			
			public const int DNiconActive = 2131165348;
			
			public const int done = 2131165349;
			
			public const int done_icon = 2131165350;
			
			public const int down_arrow_dark = 2131165351;
			
			public const int down_arrow_small = 2131165352;
			
			public const int edittext_with_full_border = 2131165354;
			
			public const int edit_icon = 2131165353;
			
			public const int Email_Circle_Icon = 2131165355;
			
			public const int encircled_tick = 2131165356;
			
			public const int events_popup_bg = 2131165357;
			
			public const int exclamation = 2131165358;
			
			public const int filter_down_arrow = 2131165359;
			
			public const int framelayout_roundcorner = 2131165360;
			
			public const int gallery_icon = 2131165361;
			
			public const int gingerbread_background = 2131165362;
			
			public const int Grades_icon = 2131165363;
			
			public const int hamburger = 2131165364;
			
			public const int hmb = 2131165365;
			
			public const int icon_all_selected = 2131165437;
			
			public const int icon_background = 2131165438;
			
			public const int icon_checkbox_checked = 2131165439;
			
			public const int icon_checkbox_few = 2131165440;
			
			public const int icon_checkbox_unchecked = 2131165441;
			
			public const int icon_email = 2131165442;
			
			public const int icon_few_selected = 2131165443;
			
			public const int icon_list_collapse = 2131165444;
			
			public const int icon_list_collapse_gray = 2131165445;
			
			public const int icon_list_expand = 2131165446;
			
			public const int icon_list_expand_gray = 2131165447;
			
			public const int icon_next = 2131165448;
			
			public const int icon_no_incidents = 2131165449;
			
			public const int icon_no_notify = 2131165450;
			
			public const int icon_no_recording_available = 2131165451;
			
			public const int icon_no_selection = 2131165452;
			
			public const int icon_notification_warning = 2131165453;
			
			public const int icon_notify_not_found = 2131165454;
			
			public const int icon_notify_sent = 2131165455;
			
			public const int icon_select_school_dropdown = 2131165456;
			
			public const int icon_text_message = 2131165457;
			
			public const int icon_voice_message = 2131165458;
			
			public const int ic_about_us = 2131165366;
			
			public const int ic_add_white_24dp = 2131165367;
			
			public const int ic_app_settings = 2131165368;
			
			public const int ic_arrow_next = 2131165369;
			
			public const int ic_arrow_previous = 2131165370;
			
			public const int ic_attach_email = 2131165371;
			
			public const int ic_back_arrow_white = 2131165372;
			
			public const int ic_calendar_black_24dp = 2131165373;
			
			public const int ic_call_green = 2131165374;
			
			public const int ic_checkbox_checked = 2131165375;
			
			public const int ic_checkbox_unchecked = 2131165376;
			
			public const int ic_clear = 2131165377;
			
			public const int ic_clear_black_24dp = 2131165378;
			
			public const int ic_clear_dark = 2131165379;
			
			public const int ic_collapse = 2131165380;
			
			public const int ic_collapse_dark = 2131165381;
			
			public const int ic_collapse_dataform_group = 2131165382;
			
			public const int ic_collapse_dataform_group_dark = 2131165383;
			
			public const int ic_dashboard_white_large = 2131165384;
			
			public const int ic_dropdown_black = 2131165386;
			
			public const int ic_dropdown_white = 2131165387;
			
			public const int ic_drop_down_24 = 2131165385;
			
			public const int ic_edit_black_24dp = 2131165388;
			
			public const int ic_email_blue = 2131165389;
			
			public const int ic_enable_fingerprint = 2131165390;
			
			public const int ic_expand = 2131165391;
			
			public const int ic_expand_dataform_group = 2131165392;
			
			public const int ic_face_24 = 2131165393;
			
			public const int ic_figerprint = 2131165394;
			
			public const int ic_fingerprint_error = 2131165395;
			
			public const int ic_gpa = 2131165396;
			
			public const int ic_keyboard_arrow_left_black_24dp = 2131165397;
			
			public const int ic_keyboard_arrow_right_black_24dp = 2131165398;
			
			public const int ic_launcher = 2131165399;
			
			public const int ic_launcher_background = 2131165400;
			
			public const int ic_launcher_foreground = 2131165401;
			
			public const int ic_launcher_round = 2131165402;
			
			public const int ic_location_red = 2131165403;
			
			public const int ic_log_out = 2131165404;
			
			public const int ic_menu_arrow_down_black_24dp = 2131165405;
			
			public const int ic_menu_arrow_up_black_24dp = 2131165406;
			
			public const int ic_message_blue = 2131165407;
			
			public const int ic_mtrl_checked_circle = 2131165408;
			
			public const int ic_mtrl_chip_checked_black = 2131165409;
			
			public const int ic_mtrl_chip_checked_circle = 2131165410;
			
			public const int ic_mtrl_chip_close_circle = 2131165411;
			
			public const int ic_privacy_policy = 2131165412;
			
			public const int ic_radio_button_checked_green = 2131165413;
			
			public const int ic_radio_button_checked_white = 2131165414;
			
			public const int ic_radio_button_unchecked_green = 2131165415;
			
			public const int ic_radio_button_unchecked_white = 2131165416;
			
			public const int ic_radio_green = 2131165417;
			
			public const int ic_radio_green_checked = 2131165418;
			
			public const int ic_radio_green_unchecked = 2131165419;
			
			public const int ic_retry = 2131165420;
			
			public const int ic_tab_dashboard = 2131165421;
			
			public const int ic_tab_dashboard_active = 2131165422;
			
			public const int ic_tab_dashboard_inactive = 2131165423;
			
			public const int ic_tab_more = 2131165424;
			
			public const int ic_tab_more_active = 2131165425;
			
			public const int ic_tab_more_inactive = 2131165426;
			
			public const int ic_tab_notify = 2131165427;
			
			public const int ic_tab_notify_active = 2131165428;
			
			public const int ic_tab_notify_inactive = 2131165429;
			
			public const int ic_tab_search = 2131165430;
			
			public const int ic_tab_search_active = 2131165431;
			
			public const int ic_tab_search_inactive = 2131165432;
			
			public const int ic_token_remove = 2131165433;
			
			public const int ic_token_remove_dark = 2131165434;
			
			public const int ic_token_remove_pressed = 2131165435;
			
			public const int ic_token_remove_pressed_dark = 2131165436;
			
			public const int leftarrow = 2131165460;
			
			public const int Left_Arrow_Icon = 2131165459;
			
			public const int Line_Shadow = 2131165461;
			
			public const int loginButtonBackground = 2131165462;
			
			public const int loginScreenGradient = 2131165463;
			
			public const int logout = 2131165464;
			
			public const int Map_Circle_Icon = 2131165465;
			
			public const int Message_Circle_Icon = 2131165466;
			
			public const int mtrl_dialog_background = 2131165467;
			
			public const int mtrl_dropdown_arrow = 2131165468;
			
			public const int mtrl_ic_arrow_drop_down = 2131165469;
			
			public const int mtrl_ic_arrow_drop_up = 2131165470;
			
			public const int mtrl_ic_cancel = 2131165471;
			
			public const int mtrl_ic_error = 2131165472;
			
			public const int mtrl_popupmenu_background = 2131165473;
			
			public const int mtrl_popupmenu_background_dark = 2131165474;
			
			public const int mtrl_tabs_default_indicator = 2131165475;
			
			public const int navigation_empty_icon = 2131165477;
			
			public const int nav_item_colors = 2131165476;
			
			public const int notification_action_background = 2131165479;
			
			public const int notification_bg = 2131165480;
			
			public const int notification_bg_low = 2131165481;
			
			public const int notification_bg_low_normal = 2131165482;
			
			public const int notification_bg_low_pressed = 2131165483;
			
			public const int notification_bg_normal = 2131165484;
			
			public const int notification_bg_normal_pressed = 2131165485;
			
			public const int notification_icon_background = 2131165486;
			
			public const int notification_template_icon_bg = 2131165487;
			
			public const int notification_template_icon_low_bg = 2131165488;
			
			public const int notification_tile_bg = 2131165489;
			
			public const int notify_panel_notification_icon_bg = 2131165490;
			
			public const int no_district_notify = 2131165478;
			
			public const int penalty_green = 2131165491;
			
			public const int penalty_green_circle = 2131165492;
			
			public const int penalty_pink = 2131165493;
			
			public const int penalty_pink_full_circle = 2131165494;
			
			public const int penalty_yellow = 2131165495;
			
			public const int pink_button = 2131165496;
			
			public const int pressable_item_background = 2131165497;
			
			public const int privacy_policy = 2131165498;
			
			public const int ProgressBar_Absences = 2131165499;
			
			public const int ProgressBar_Dismissals = 2131165500;
			
			public const int ProgressBar_Other = 2131165501;
			
			public const int ProgressBar_Tardy = 2131165502;
			
			public const int DralevikLogo = 2131165503;
			
			public const int reload_icon = 2131165504;
			
			public const int removeItem_icon = 2131165506;
			
			public const int remove_icon_white_border = 2131165505;
			
			public const int rightarrow = 2131165508;
			
			public const int rightArrow_icon = 2131165509;
			
			public const int Right_Arrow_Icon = 2131165507;
			
			public const int roundedCornerWithGreenBorder = 2131165536;
			
			public const int roundedCornerWithLightBlueBorder = 2131165537;
			
			public const int roundedCornerwithLightGrey = 2131165538;
			
			public const int RoundedCornor_less_NoPadding = 2131165539;
			
			public const int rounded_rectangle = 2131165534;
			
			public const int rounded_rectangle_less = 2131165535;
			
			public const int round_corner_blue_bg_blue_border = 2131165510;
			
			public const int round_corner_disabled_edittext = 2131165511;
			
			public const int round_corner_edittext_all_radius = 2131165512;
			
			public const int round_corner_edittext_cloudyblue = 2131165513;
			
			public const int round_corner_edittext_right_radius = 2131165514;
			
			public const int round_corner_Layout = 2131165515;
			
			public const int round_corner_layoutWithoutColor = 2131165516;
			
			public const int round_corner_shadow_white_color_bg = 2131165517;
			
			public const int round_corner_shadow_yellow_color_bg = 2131165518;
			
			public const int round_corner_small_padding = 2131165519;
			
			public const int round_corner_ten_radius = 2131165520;
			
			public const int round_corner_ten_radius_with_border = 2131165521;
			
			public const int round_corner_two_radius_with_border = 2131165522;
			
			public const int round_corner_white_background = 2131165523;
			
			public const int round_corner_white_bg_blue_border = 2131165524;
			
			public const int round_corner_white_bg_no_padding = 2131165525;
			
			public const int round_corner_white_bg_no_right = 2131165526;
			
			public const int round_corner_white_bg_no_rl_padding = 2131165527;
			
			public const int round_corner_white_border_black = 2131165528;
			
			public const int round_corner_white_only_bottom = 2131165529;
			
			public const int round_corner_white_only_left = 2131165530;
			
			public const int round_corner_white_only_right = 2131165531;
			
			public const int round_corner_white_only_top = 2131165532;
			
			public const int round_corner_yellow_bg_no_padding = 2131165533;
			
			public const int Schedule_icon = 2131165540;
			
			public const int selectable_item_background = 2131165541;
			
			public const int settings_icon = 2131165542;
			
			public const int settings_more = 2131165543;
			
			public const int shade_bottom = 2131165544;
			
			public const int shade_corner = 2131165545;
			
			public const int shade_right = 2131165546;
			
			public const int shapeCircleAbsence = 2131165553;
			
			public const int shapeCircleDismissal = 2131165554;
			
			public const int shapeCircleOther = 2131165555;
			
			public const int shapeCircleTardy = 2131165556;
			
			public const int shape_bg_round = 2131165547;
			
			public const int shape_decore_line = 2131165548;
			
			public const int shape_decore_line_black = 2131165549;
			
			public const int shape_item_decore_transperent = 2131165550;
			
			public const int shape_tab_selected = 2131165551;
			
			public const int shape_tab_unselected = 2131165552;
			
			public const int splash_screen = 2131165557;
			
			public const int Swipe_btn_shape = 2131165558;
			
			public const int Swipe_layout_shape = 2131165559;
			
			public const int switch_green_thumb = 2131165560;
			
			public const int switch_green_track = 2131165561;
			
			public const int tab_bg_select = 2131165562;
			
			public const int tab_view_popup_background = 2131165563;
			
			public const int test_custom_background = 2131165564;
			
			public const int tick_animation = 2131165565;
			
			public const int tooltip_frame_dark = 2131165567;
			
			public const int tooltip_frame_light = 2131165568;
			
			public const int to_arrow = 2131165566;
			
			public const int unex_error = 2131165569;
			
			public const int white_btn_corner_shadow = 2131165570;
			
			public const int white_rounded_corner_button = 2131165571;
			
			public const int white_top_corner = 2131165572;
			
			public const int CheckNormal = 2131165573;
			
			public const int CheckSelected = 2131165574;
			
			public const int Ic_Selection_Radio = 2131165575;
			
			public const int arrow_hide_filled = 2131165576;
			
			public const int att_icon_green = 2131165577;
			
			public const int att_icon_none = 2131165578;
			
			public const int att_icon_orange = 2131165579;
			
			public const int att_icon_red = 2131165580;
			
			public const int backtext_md_black = 2131165581;
			
			public const int bottom_curve = 2131165582;
			
			public const int bottom_round = 2131165583;
			
			public const int calling = 2131165584;
			
			public const int check_icon_md_white = 2131165585;
			
			public const int checkbox = 2131165586;
			
			public const int checkbox_background = 2131165587;
			
			public const int checkbox_checked = 2131165588;
			
			public const int checkbox_false = 2131165589;
			
			public const int checkbox_normal = 2131165590;
			
			public const int checkbox_selected = 2131165591;
			
			public const int checkbox_true = 2131165592;
			
			public const int checkbox_unchecked = 2131165593;
			
			public const int checked_checkbox = 2131165594;
			
			public const int custom_fab_color_filled = 2131165595;
			
			public const int direction = 2131165596;
			
			public const int divider = 2131165597;
			
			public const int downarrow = 2131165598;
			
			public const int drawable_rect = 2131165599;
			
			public const int drawable_rect_studentlist = 2131165600;
			
			public const int drawable_rect_studentlist1 = 2131165601;
			
			public const int email = 2131165602;
			
			public const int fingerprint_error = 2131165603;
			
			public const int fingerprint_icon = 2131165604;
			
			public const int gradelevel_few = 2131165605;
			
			public const int gradelist_bottomCornor_drawable = 2131165606;
			
			public const int gradelist_topCornor_drawable = 2131165607;
			
			public const int gray_glassborder = 2131165608;
			
			public const int ic_action_circle = 2131165609;
			
			public const int ic_add_checkbox = 2131165610;
			
			public const int ic_attention = 2131165611;
			
			public const int ic_call = 2131165612;
			
			public const int ic_check_blue = 2131165613;
			
			public const int ic_check_circle = 2131165614;
			
			public const int ic_check_circle_black_24dp = 2131165615;
			
			public const int ic_demographics = 2131165616;
			
			public const int ic_discipline = 2131165617;
			
			public const int ic_done_black = 2131165618;
			
			public const int ic_email = 2131165619;
			
			public const int ic_email_purple = 2131165620;
			
			public const int ic_event = 2131165621;
			
			public const int ic_grade_collapse_arrow = 2131165622;
			
			public const int ic_grade_expand_arrow = 2131165623;
			
			public const int ic_grade_half_tick = 2131165624;
			
			public const int ic_gradebook = 2131165625;
			
			public const int ic_location = 2131165626;
			
			public const int ic_phone = 2131165627;
			
			public const int ic_phone_purple = 2131165628;
			
			public const int ic_sms_purple = 2131165629;
			
			public const int ic_staff_selection_all = 2131165630;
			
			public const int ic_staff_selection_none = 2131165631;
			
			public const int ic_staff_selection_some = 2131165632;
			
			public const int ic_tick_student = 2131165633;
			
			public const int ic_unDone_black = 2131165634;
			
			public const int ic_unchecked_box = 2131165635;
			
			public const int ic_unckeck_circle_gray = 2131165636;
			
			public const int ic_untick_student = 2131165637;
			
			public const int islib_getchanged_loc_off = 2131165638;
			
			public const int islib_getchanged_loccheck = 2131165639;
			
			public const int islib_getchanged_loccheck_circle = 2131165640;
			
			public const int message2 = 2131165641;
			
			public const int noCurve = 2131165642;
			
			public const int periodNumberBackground = 2131165643;
			
			public const int periodNumberCurrent = 2131165644;
			
			public const int radio_off = 2131165645;
			
			public const int radio_on = 2131165646;
			
			public const int ready_for_parent_accept = 2131165647;
			
			public const int res_checked = 2131165648;
			
			public const int res_unchecked = 2131165649;
			
			public const int rounded_corner = 2131165650;
			
			public const int scheduleItemBackground = 2131165651;
			
			public const int scheduleItemBackground_current = 2131165652;
			
			public const int toggle_radio_on = 2131165653;
			
			public const int top_curve = 2131165654;
			
			public const int top_rounded_corner = 2131165655;
			
			public const int white_bottom_radius_layout = 2131165656;
			
			public const int white_gray_border = 2131165657;
			
			public const int white_top_radius_layout = 2131165658;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Animation
		{
			
			public const int slideDown = 2130771968;
			
			public const int slide_left = 2130771969;
			
			public const int slide_right = 2130771970;
			
			public const int slideup = 2130771971;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public class Color
		{
			
			public const int All_header_book_blue = 2131034112;
			
			public const int DarkBlueThemeColor = 2131034113;
			
			public const int GrayLight = 2131034114;
			
			public const int InputErrZone = 2131034115;
			
			public const int NotSelected = 2131034116;
			
			public const int Primary = 2131034117;
			
			public const int SearchFormFontColor = 2131034118;
			
			public const int ap_style_forgetpwd_color = 2131034119;
			
			public const int ap_style_main_color = 2131034120;
			
			public const int app_background = 2131034121;
			
			public const int app_primary = 2131034122;
			
			public const int attendence_bg_color = 2131034123;
			
			public const int background_swipe_refresh = 2131034124;
			
			public const int bkgColor = 2131034125;
			
			public const int black70 = 2131034126;
			
			public const int cal_sat_sun_txt_clr = 2131034127;
			
			public const int cal_section_bg = 2131034128;
			
			public const int cal_txt_clr = 2131034129;
			
			public const int calenderTodaysDate = 2131034130;
			
			public const int calenebeats = 2131034131;
			
			public const int colorAbsent = 2131034132;
			
			public const int colorAccent = 2131034133;
			
			public const int colorBaseRed = 2131034134;
			
			public const int colorBlackLight = 2131034135;
			
			public const int colorDismissal = 2131034136;
			
			public const int colorOther = 2131034137;
			
			public const int colorPrimary = 2131034138;
			
			public const int colorPrimaryDark = 2131034139;
			
			public const int colorPrimaryLight = 2131034140;
			
			public const int colorSky = 2131034141;
			
			public const int colorTabWhite = 2131034142;
			
			public const int colorTardy = 2131034143;
			
			public const int colorTitlebar = 2131034144;
			
			public const int colorWhite = 2131034145;
			
			public const int color_background = 2131034146;
			
			public const int color_primary = 2131034147;
			
			public const int color_tvgrey = 2131034148;
			
			public const int color_white = 2131034149;
			
			public const int dark_blue = 2131034150;
			
			public const int decent_lightgrey = 2131034151;
			
			public const int decent_white = 2131034152;
			
			public const int empty_user_password = 2131034153;
			
			public const int error_red = 2131034154;
			
			public const int et_modified_hint_color = 2131034155;
			
			public const int evvevik_carrot_color = 2131034156;
			
			public const int greyMPGradeSelected = 2131034157;
			
			public const int greyMPtab = 2131034158;
			
			public const int greyThin = 2131034159;
			
			public const int greywhite = 2131034160;
			
			public const int light = 2131034161;
			
			public const int light_pink = 2131034162;
			
			public const int mainbluecolor = 2131034163;
			
			public const int menutextcolour = 2131034164;
			
			public const int navyColor = 2131034165;
			
			public const int navy_blue = 2131034166;
			
			public const int primary = 2131034167;
			
			public const int sign_accent = 2131034168;
			
			public const int tab_selected = 2131034169;
			
			public const int text_color = 2131034170;
			
			public const int text_darkgray = 2131034171;
			
			public const int themeColor = 2131034172;
			
			public const int theme_blue = 2131034173;
			
			public const int tool_bar_end_color = 2131034174;
			
			public const int txt_clr_1 = 2131034175;
			
			public const int unavailabletext_color = 2131034176;
			
			public const int white = 2131034177;
			
			public const int white_shade_two = 2131034178;
			
			public const int whitecolor = 2131034179;
			
			public const int whitetone = 2131034180;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
	}
}
#pragma warning restore 1591
