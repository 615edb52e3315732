-- The module's database on PostgreSQL 15, in place of SQL Server (loaded fresh by db/start.sh).
-- Names are unquoted (folded to lower case; Shared.Tools upper-cases the column names it returns).
-- Ids and flags are integer, dates timestamp, decimals numeric, login names citext (SQL Server compared them
-- without regard to case).

CREATE EXTENSION IF NOT EXISTS citext;

------------------------------------------------------------------------------------------------------------------------
-- Compatibility: what a function or operator can carry of T-SQL (the rest Shared.Tools rewrites)
------------------------------------------------------------------------------------------------------------------------

-- ISNULL(a, b)
CREATE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

-- ISNULL(datetime, 0): T-SQL turns the date into days since 1900-01-01
CREATE FUNCTION isnull(timestamp, integer) RETURNS float8
    LANGUAGE sql IMMUTABLE AS $$SELECT coalesce(extract(epoch FROM $1 - timestamp '1900-01-01') / 86400, $2)$$;

-- string + string
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- CONVERT(varchar, x[, style]) (Tools rewrites it to convert_text(x, style)): dates in T-SQL's styles
CREATE FUNCTION convert_text(anyelement, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';

CREATE FUNCTION convert_text(timestamp, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
SELECT CASE
    WHEN $2 IN (20, 120) THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS')
    WHEN $2 IN (21, 121) THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
    WHEN $2 = 23 THEN to_char($1, 'YYYY-MM-DD')
    WHEN $2 = 101 THEN to_char($1, 'MM/DD/YYYY')
    WHEN $2 = 103 THEN to_char($1, 'DD/MM/YYYY')
    WHEN $2 = 106 THEN to_char($1, 'DD Mon YYYY')
    WHEN $2 = 112 THEN to_char($1, 'YYYYMMDD')
    ELSE to_char($1, 'Mon ') || lpad(to_char($1, 'FMDD'), 2) || to_char($1, ' YYYY ') || lpad(to_char($1, 'FMHH12:MI'), 5) || to_char($1, 'AM')
END $$;

CREATE FUNCTION convert_text(text, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1';

CREATE FUNCTION convert_text(date, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT convert_text($1::timestamp, $2)';

------------------------------------------------------------------------------------------------------------------------
-- Tables (one-row tables: SYS_COUNTERS, WBS_COUNTERS and CONFIG_* / SYS_CONFIG; the counters hold the next id)
------------------------------------------------------------------------------------------------------------------------

CREATE TABLE approv_stat_mstr (
    app_stat_code varchar(200),
    description varchar(4000)
);

CREATE TABLE association_purpose (
    assoc_purpose varchar(200),
    purpose_id integer
);

CREATE TABLE bom_hdr (
    bom_id integer,
    parent_part_id integer
);

CREATE TABLE calendar_details (
    calendar_id integer,
    cal_date timestamp,
    end_time varchar(10),
    is_holiday integer,
    start_time varchar(10)
);

CREATE TABLE calendar_master (
    calendar_id integer PRIMARY KEY,
    calendar_name varchar(200),
    day_end_time varchar(10),
    day_start_time varchar(10)
);

CREATE TABLE chkl_mstr (
    chkl_id integer PRIMARY KEY,
    descr varchar(4000)
);

CREATE TABLE chkl_mstr_dtl (
    check_point varchar(4000),
    chkl_id integer,
    sl_no integer
);

CREATE TABLE chkl_trn_dtl (
    checked_by citext,
    checked_on timestamp,
    check_point varchar(4000),
    chkl_trn_id integer,
    is_checked integer,
    remarks varchar(4000),
    sl_no integer
);

CREATE TABLE chkl_trn_hdr (
    chkl_trn_id integer PRIMARY KEY,
    chkl_id integer,
    created_by citext,
    created_on timestamp,
    descr varchar(4000),
    object_id integer,
    object_type integer
);

CREATE TABLE config_doc (
    show_ref_doc_latest_ver integer
);

CREATE TABLE config_order (
    auto_gen_wbs integer
);

CREATE TABLE config_wbs (
    allow_start_wf_without_scheduling integer,
    set_bud_as_weightage integer
);

CREATE TABLE customer_mstr (
    customer_code varchar(200),
    name varchar(200)
);

CREATE TABLE custom_char_dependency (
    char_id integer,
    class_id integer,
    dep_char_id integer,
    dep_value varchar(4000),
    lov_value varchar(200)
);

CREATE TABLE custom_char_mstr (
    char_id integer PRIMARY KEY,
    char_name varchar(200),
    field_name varchar(100),
    table_id integer,
    lov_type integer,
    data_type integer,
    field_size integer,
    is_mandatory integer,
    decimal_size integer,
    default_value varchar(500)
);

CREATE TABLE custom_class_char_mstr (
    char_id integer,
    class_id integer,
    is_mandatory integer,
    is_obsolete integer
);

CREATE TABLE custom_class_mstr (
    class_id integer PRIMARY KEY
);

CREATE TABLE custom_class_workflow_link (
    char_id integer,
    class_id integer,
    destination_stage_id integer,
    is_mandatory integer,
    o_c_link_id integer,
    source_stage_id integer,
    wf_id integer,
    wf_team_id integer
);

CREATE TABLE custom_lov_mstr (
    char_id integer,
    class_id integer,
    lov_description varchar(4000),
    lov_display varchar(200),
    lov_id integer,
    lov_value varchar(200)
);

CREATE TABLE custom_object_char_lov_values (
    char_id integer,
    lov_id integer,
    object_id integer,
    object_type integer
);

CREATE TABLE custom_object_type_char_link (
    char_id integer,
    field_name varchar(200),
    object_type integer
);

CREATE TABLE custom_obj_type_class_link (
    class_id integer,
    field_object_type integer,
    obj_type integer,
    obj_type_id integer,
    o_c_link_id integer
);

CREATE TABLE custom_project_lov (
    lov_id integer,
    order_id integer
);

CREATE TABLE custom_task_char_details (
    object_id integer,
    object_rev_no integer,
    object_type integer
);

CREATE TABLE discipline_mstr (
    displn_code varchar(200),
    displn_name varchar(200)
);

CREATE TABLE doc_apr_req_codes_mstr (
    apr_req_code varchar(200),
    apr_req_desc varchar(4000)
);

CREATE TABLE doc_correspondence (
    corr_id integer PRIMARY KEY,
    created_by citext,
    created_on timestamp,
    group_caption varchar(200),
    group_mail_id integer,
    idoc_id integer,
    mail_direction integer,
    mail_from varchar(4000),
    mail_receipt_date timestamp,
    mail_subject varchar(4000),
    mail_to varchar(4000),
    parent_mail_id integer
);

CREATE TABLE doc_correspondence_det (
    corr_id integer,
    group_caption varchar(200),
    group_corr_id integer,
    object_id integer,
    object_revno integer,
    object_type integer,
    parent_corr_id integer,
    replied_by citext
);

CREATE TABLE doc_info (
    idoc_id integer PRIMARY KEY,
    approved_by citext,
    approved_on timestamp,
    apr_req_code varchar(200),
    client_doc_no varchar(200),
    created_by citext,
    created_on timestamp,
    doc_description varchar(1000),
    doc_no varchar(200),
    doc_status integer,
    expected_rcpt_date timestamp,
    ext_agency_trn_no varchar(200),
    ext_agency_trn_rcpt_date timestamp,
    file_id integer,
    geno_key integer,
    int_appr_status_code varchar(200),
    int_rev_no integer,
    is_correspondence integer,
    last_edited_by citext,
    last_edited_on timestamp,
    latest_file_id integer,
    no_of_sheets integer,
    order_id integer,
    overriden_by citext,
    released_by citext,
    released_on timestamp,
    rev_no_value varchar(200),
    rev_req integer,
    rev_series_id integer,
    sheet_no varchar(200),
    sheet_size integer,
    srv_id integer,
    user_rev_no_index integer,
    user_rev_no_status integer,
    user_rev_no_value varchar(200),
    user_rev_series_id integer,
    vendor_doc_no varchar(200),
    version_no integer
);

CREATE TABLE doc_info_asso (
    association_type integer,
    assoc_purpose varchar(200),
    asso_int_rev_no integer,
    auto_attach integer,
    created_by citext,
    created_on timestamp,
    description varchar(4000),
    doc_id_asso integer,
    file_id integer,
    link_object_id integer,
    link_object_int_rev_no integer,
    link_object_type integer,
    link_object_ver_no integer
);

CREATE TABLE doc_info_rev (
    file_id integer,
    idoc_id integer,
    int_rev_no integer,
    version_no integer
);

CREATE TABLE doc_info_ver (
    created_by citext,
    created_on timestamp,
    file_id integer,
    idoc_id integer,
    int_rev_no integer,
    version_no integer
);

CREATE TABLE doc_org_mstr (
    code varchar(10),
    descr varchar(4000),
    id integer
);

CREATE TABLE doc_ref_doc (
    doc_int_rev_no integer,
    idoc_id integer,
    ref_file_id integer,
    ref_idoc_id integer,
    ref_int_rev_no integer,
    ref_version_no integer
);

CREATE TABLE doc_size_mstr (
    sht_desc varchar(200),
    sht_size integer
);

CREATE TABLE dp_level_doc (
    geno_key integer PRIMARY KEY,
    add_as_released integer,
    apr_req_code varchar(200),
    can_change_num_logic integer,
    corres_reply_geno integer,
    doc_description_equals_task_name integer,
    doc_num_tmpl_id integer,
    doc_origin_code integer,
    geno_corres integer,
    revision_series_id integer,
    sheet_size_id integer,
    work_flow_team_id integer
);

CREATE TABLE dp_level_doc_grp_resource_pool (
    duration numeric(18,4),
    geno_key integer,
    group_code integer
);

CREATE TABLE dp_level_doc_resource_pool (
    duration numeric(18,4),
    geno_key integer,
    login_name citext
);

CREATE TABLE dp_level_task (
    geno_key integer PRIMARY KEY,
    def_doc_geno_key integer,
    doc_no_req_sche integer,
    is_default integer,
    is_document_task integer,
    work_flow_team_id integer
);

CREATE TABLE export_template_default_column (
    field_desc varchar(500),
    field_name varchar(200),
    is_mandatory integer,
    is_rule_custom integer,
    object_type integer,
    sl_no integer
);

CREATE TABLE export_template_mapping_fields (
    field_desc varchar(500),
    field_name varchar(200),
    is_hidden integer,
    is_mandatory integer,
    is_rule_custom integer,
    rule_id integer,
    rule_set_id integer,
    sl_no integer,
    template_id integer
);

CREATE TABLE export_template_mst (
    template_id integer PRIMARY KEY,
    geno_key integer,
    last_edited_by citext,
    last_edited_on timestamp,
    object_type integer,
    template_name varchar(200),
    temp_type integer
);

CREATE TABLE export_template_wbs_link (
    template_id integer,
    wbs_id integer
);

CREATE TABLE file_index (
    file_id integer PRIMARY KEY,
    cin_comment varchar(4000),
    cout_by citext,
    cout_comment varchar(4000),
    cout_mcid varchar(200),
    cout_on timestamp,
    cout_path varchar(4000),
    created_by citext,
    created_on timestamp,
    doc_type varchar(20),
    file_type integer,
    original_f_name varchar(500),
    vault_path varchar(4000)
);

CREATE TABLE form_menu_mstr (
    form_name varchar(200),
    login_name citext,
    menu_id integer,
    menu_name varchar(200),
    object integer,
    project varchar(200)  -- the module's name, e.g. N'WorkBreakDown' (frmWBSMain.DragDropAndSearchMenu.cs)
);

CREATE TABLE genealogy (
    geno_key integer PRIMARY KEY,
    genealogy_string varchar(500),
    object integer,
    level_number integer,
    level_code varchar(100),
    parent_geno_key integer,
    level_description varchar(500)
);

CREATE TABLE generated_numbers (
    generated_no varchar(200),
    is_deleted integer DEFAULT 0,
    last_edited_by citext,
    last_edited_on timestamp,
    rev_no integer
);

CREATE TABLE geno_security (
    deny_rights bigint,
    geno_key integer,
    group_code integer
);

CREATE TABLE level_master (
    level_field_name varchar(200),
    level_name varchar(200),
    level_number integer,
    object integer
);

CREATE TABLE menu_item_details (
    is_denied integer,
    menu_id integer,
    menu_item_name varchar(200),
    menu_order integer,
    sl_no integer,
    visible integer
);

CREATE TABLE message_content_master (
    message_content_id integer PRIMARY KEY,
    message_content varchar(4000)
);

CREATE TABLE message_setting (
    login_name citext,
    wbs_date_validate timestamp
);

CREATE TABLE mom_ai_actionee (
    item_id integer,
    login_name citext,
    mom_id integer
);

CREATE TABLE mom_details (
    action_taken varchar(4000),
    act_req varchar(4000),
    comp_date timestamp,
    created_by citext,
    created_on timestamp,
    item_description varchar(4000),
    item_id integer,
    item_type integer,
    mom_id integer
);

CREATE TABLE mom_master (
    mom_id integer PRIMARY KEY,
    mom_ref_no varchar(200),
    mom_status integer
);

CREATE TABLE num_generated (
    assigned integer,
    created_by citext,
    created_on timestamp,
    generated_no varchar(200),
    object_id integer,
    object_type integer,
    project_id integer,
    template_id integer
);

CREATE TABLE num_template (
    tmpl_id integer PRIMARY KEY,
    next_no integer,
    no_length integer,
    order_id integer,
    pattern varchar(200),
    tmpl_desc varchar(4000)
);

CREATE TABLE object_field_mstr (
    customize_object integer,
    default_display integer,
    field_description varchar(4000),
    field_description_de varchar(4000),
    field_description_es varchar(4000),
    field_description_fr varchar(4000),
    field_description_hi varchar(4000),
    field_description_ja varchar(4000),
    field_description_pt varchar(4000),
    field_description_ru varchar(4000),
    field_description_zh_cn varchar(4000),
    field_name varchar(200),
    group_id integer,
    is_mandatory integer
);

CREATE TABLE object_geno_fields (
    customize_object integer,
    default_value varchar(200),
    default_value_internal varchar(200),
    display integer,
    field_name varchar(200),
    geno_key integer,
    group_id integer,
    is_custom integer,
    is_mandatory integer,
    is_selected_view integer,
    sl_no integer,
    view_id integer
);

CREATE TABLE object_geno_fields_personalize (
    customize_object integer,
    default_value varchar(200),
    default_value_internal varchar(200),
    display integer,
    field_name varchar(200),
    geno_key integer,
    group_id integer,
    is_custom integer,
    is_mandatory integer,
    is_selected_view integer,
    login_name citext,
    sl_no integer,
    view_id integer
);

CREATE TABLE object_geno_group (
    group_id integer PRIMARY KEY,
    group_description varchar(4000),
    group_description_de varchar(4000),
    group_description_es varchar(4000),
    group_description_fr varchar(4000),
    group_description_hi varchar(4000),
    group_description_ja varchar(4000),
    group_description_pt varchar(4000),
    group_description_ru varchar(4000),
    group_description_zh_cn varchar(4000)
);

CREATE TABLE object_geno_groups_default_view (
    customize_object integer,
    geno_key integer,
    group_code integer,
    view_id integer
);

CREATE TABLE object_geno_views (
    view_id integer PRIMARY KEY,
    customize_view integer,
    is_basic integer,
    view_name varchar(200)
);

CREATE TABLE object_geno_view_link (
    customize_object integer,
    geno_key integer,
    view_id integer
);

CREATE TABLE object_geno_view_restricted_groups (
    customize_object integer,
    geno_key integer,
    group_code integer,
    view_id integer
);

CREATE TABLE object_log (
    log_id serial PRIMARY KEY,
    operation varchar(100),
    object_type varchar(100),
    object_id integer,
    object_rev_no integer,
    geno_key integer,
    log_message varchar(4000),
    event_reporting integer,
    login_name citext,
    logged_on timestamp
);

CREATE TABLE object_views (
    view_id integer PRIMARY KEY,
    accessibility integer,
    created_by citext,
    created_on timestamp,
    file_id integer,
    last_edited_by citext,
    last_edited_on timestamp,
    object_type integer,
    view_name varchar(200),
    view_type integer
);

CREATE TABLE object_views_cache (
    customize_object integer,
    geno_key integer,
    is_personalize integer,
    login_name citext,
    view_id integer
);

CREATE TABLE object_view_user_defaults (
    login_name citext,
    object_id integer,
    object_type integer,
    usage integer,
    view_id integer,
    view_type integer
);

CREATE TABLE order_area (
    ord_area_id integer PRIMARY KEY,
    area_code varchar(200),
    area_description varchar(4000),
    filter_task_res_area integer,
    order_id integer,
    wf_team_id integer
);

CREATE TABLE order_master (
    order_id integer PRIMARY KEY,
    order_no varchar(50) NOT NULL,
    order_description varchar(500),
    start_date timestamp,
    end_date timestamp,
    doc_rev_series_id integer,
    project_enquiry integer,
    act_dur_based_on integer,
    aging_days integer,
    customer varchar(200),
    mail_geno_key integer,
    pm_designation varchar(200),
    project_manager varchar(200),
    decimal_precision integer,
    order_type_id integer,
    man_hour_rate numeric(18,2),
    is_package_based_progress integer
);

CREATE TABLE order_resources (
    budgeted_duration numeric(18,4),
    edit_wbs integer,
    login_name citext,
    order_id integer,
    position_code varchar(200)
);

CREATE TABLE order_res_group (
    budgeted_duration numeric(18,4),
    login_name citext,
    order_id integer,
    user_group_id integer
);

CREATE TABLE order_rule (
    rule_id integer PRIMARY KEY,
    completion_cust_percentage_rule numeric(18,4),
    completion_percentage_rule numeric(18,4),
    forecast_finish_date timestamp,
    plan_finish_date timestamp,
    rule_description varchar(4000),
    rule_set_id integer,
    rule_text varchar(4000),
    rule_text_internal varchar(4000),
    sl_no integer
);

CREATE TABLE order_rule_attr_mstr (
    attribute_id integer,
    attribute_name varchar(200)
);

CREATE TABLE order_rule_dtls (
    attribute_id integer,
    attribute_value varchar(200),
    rule_id integer
);

CREATE TABLE order_rule_set_mstr (
    rule_set_id integer PRIMARY KEY,
    order_id integer,
    progress_value_type integer,
    rule_set_name varchar(200),
    rule_set_type integer
);

CREATE TABLE order_system (
    ord_sys_id integer PRIMARY KEY,
    description varchar(4000),
    filter_task_res_system integer,
    order_id integer,
    part_id integer,
    qty numeric(18,4),
    si_no varchar(50),
    system_code varchar(200),
    system_id integer,
    uom varchar(20),
    wf_team_id integer
);

CREATE TABLE order_trans_series (
    order_id integer,
    trans_type_code varchar(200)
);

CREATE TABLE order_type (
    order_id integer,
    order_type_id integer
);

CREATE TABLE order_type_mstr (
    order_type_id integer PRIMARY KEY,
    order_type_desc varchar(200)
);

CREATE TABLE order_wfplan_template (
    project_id integer NOT NULL,
    sl_no integer,
    stage_name varchar(200),
    description varchar(500)
);

CREATE TABLE origin (
    origin integer,
    origin_code varchar(50),
    origin_name varchar(200)
);

CREATE TABLE othunit_hdr_mstr (
    other_unit_code varchar(200),
    other_unit_name varchar(200)
);

CREATE TABLE part_group_mstr (
    group_code varchar(50),
    group_desc varchar(4000),
    part_geno_key integer
);

CREATE TABLE part_master (
    created_by citext,
    created_on timestamp,
    geno_key integer,
    part_desc varchar(4000),
    part_id integer,
    part_no varchar(200)
);

CREATE TABLE pdf_request_queue (
    file_id integer,
    idoc_id integer,
    int_rev_no integer,
    requested_by citext,
    requested_on timestamp,
    status integer
);

CREATE TABLE personal_folder (
    folder_id integer PRIMARY KEY,
    folder_name varchar(200),
    folder_type integer,
    login_name citext
);

CREATE TABLE personal_folder_custom_char_lov (
    folder_id integer,
    lov_id integer
);

CREATE TABLE personal_folder_objects (
    added_by citext,
    added_on timestamp,
    folder_id integer,
    object_id integer,
    object_rev_no integer,
    object_type integer
);

CREATE TABLE project_position (
    position_code varchar(200),
    position_name varchar(200)
);

CREATE TABLE project_view (
    object_type integer,
    order_id integer,
    view_id integer
);

CREATE TABLE rev_series_dtl_mstr (
    external_rev_no varchar(200),
    internal_rev_no varchar(200),
    rev_series_id integer
);

CREATE TABLE rev_series_hdr_mst (
    rev_series_id integer PRIMARY KEY,
    descr varchar(4000)
);

CREATE TABLE security_group_rights (
    group_code integer,
    object_type integer,
    rights bigint
);

CREATE TABLE sys_config (
    list_of_recent_wbs integer,
    recentlist_size integer,
    decimal_for_percentag_values integer,
    integrate_part integer NOT NULL DEFAULT 0,
    integrate_bom integer NOT NULL DEFAULT 0,
    integrate_dashboard integer NOT NULL DEFAULT 0,
    task_security integer NOT NULL DEFAULT 0,
    server_id integer NOT NULL DEFAULT 1
);

CREATE TABLE sys_counters (
    next_menu_id integer NOT NULL DEFAULT 1,
    next_wbs_customise_tabs_id integer NOT NULL DEFAULT 1
);

CREATE TABLE task_correspondence (
    corr_id integer,
    group_caption varchar(200),
    last_edited_by citext,
    last_edited_on timestamp,
    task_id integer,
    task_rev_no integer
);

CREATE TABLE task_relationship (
    lag numeric(18,4),
    last_edited_by citext,
    last_edited_on timestamp,
    pre_task_id integer,
    task_id integer,
    type integer,
    -- the task window's relationship checks (frmTaskDetails.ValidateCompleteTask/ValidateStartWF) read the predecessor and its type by name
    relate_task_id integer GENERATED ALWAYS AS (pre_task_id) STORED,
    relate_task_type text GENERATED ALWAYS AS (CASE type WHEN 0 THEN 'Finish-to-Start (FS)' WHEN 1 THEN 'Start-to-Start (SS)' WHEN 2 THEN 'Finish-to-Finish (FF)' WHEN 3 THEN 'Start-to-Finish (SF)' END) STORED
);

CREATE TABLE transmittal_mst (
    trans_id integer PRIMARY KEY,
    created_by citext,
    created_on timestamp,
    order_id integer,
    remarks varchar(4000),
    status integer,
    trans_category integer,
    trans_no varchar(200),
    trans_type_id integer
);

CREATE TABLE transmittal_type_mstr (
    description varchar(4000),
    trans_code varchar(200),
    trans_type_id integer
);

CREATE TABLE trans_doc_det (
    app_stat_code varchar(200),
    doc_no varchar(200),
    idoc_id integer,
    int_rev_no integer,
    trans_id integer
);

CREATE TABLE trans_queue (
    object_id integer,
    object_type varchar(10),
    status integer
);

CREATE TABLE tsht_time_logs (
    created_on timestamp,
    duration numeric(18,4),
    login_name citext,
    log_date timestamp,
    order_id integer,
    remarks varchar(4000),
    task_id integer
);

CREATE TABLE uom_mstr (
    uom varchar(200),
    uom_code varchar(200)
);

CREATE TABLE users_in_group (
    group_code integer,
    is_primary integer,
    login_name citext
);

CREATE TABLE user_cache (
    cache_item_id varchar(200),
    cache_item_type integer,
    cache_type integer,
    cache_value varchar(4000),
    last_edited_on timestamp,
    login_name citext
);

CREATE TABLE user_group_mstr (
    group_code integer PRIMARY KEY,
    calendar_id integer,
    group_desc varchar(4000)
);

CREATE TABLE user_mstr (
    login_name citext PRIMARY KEY,
    user_name varchar(200),
    userdisabled integer NOT NULL DEFAULT 0,
    calendar_id integer,
    auto_refresh_ws integer,
    wbs_loading_time integer,
    wbs_view_file_id integer,
    origin_code varchar(50),
    deny_ext_mail integer,
    assigned_doc_checkout_mode integer,
    use_comma_numeric_values integer NOT NULL DEFAULT 0,
    wf_zoom_level integer,
    displn_code varchar(200),
    email varchar(200)
);

CREATE TABLE vendor_hdr_mst (
    city varchar(200),
    phone varchar(200),
    vendor_code varchar(200),
    vendor_name varchar(200)
);

CREATE TABLE wbs_counters (
    next_export_template_id integer NOT NULL DEFAULT 1,
    next_wbs_id integer NOT NULL DEFAULT 1,
    next_task_id integer NOT NULL DEFAULT 1,
    next_rule_id integer NOT NULL DEFAULT 1,
    next_related_file_id integer NOT NULL DEFAULT 1,
    next_routing_id integer NOT NULL DEFAULT 1,
    next_run_id integer NOT NULL DEFAULT 1,
    next_corr_id integer NOT NULL DEFAULT 1,
    next_view_id integer NOT NULL DEFAULT 1,
    next_notification_id integer NOT NULL DEFAULT 1,
    next_file_id integer NOT NULL DEFAULT 1,
    next_doc_id integer NOT NULL DEFAULT 1,
    next_idoc_id integer NOT NULL DEFAULT 1,
    next_chkl_trn_id integer NOT NULL DEFAULT 1,
    next_trans_id integer NOT NULL DEFAULT 1,
    next_mom_item_id integer NOT NULL DEFAULT 1
);

CREATE TABLE wbs_customise_tabs (
    id integer PRIMARY KEY,
    sl_no integer,
    sel_tab_name varchar(200),
    login_name citext,
    wbs_id integer,
    task_details integer
);

CREATE TABLE wbs_details (
    budgeted_duration numeric(18,4),
    edit_actual integer DEFAULT 0,
    planning_mode integer DEFAULT 0,
    forecast_duration numeric(18,4), forecast_cost numeric(18,4), forecast_quantity numeric(18,4),
    actual_duration numeric(18,4), actual_cost numeric(18,4), actual_quantity numeric(18,4),
    external_applink_id integer,
    task_id integer PRIMARY KEY,
    wbs_id integer NOT NULL,
    task_revno integer NOT NULL DEFAULT 0,
    parent_id integer,
    slno integer,
    task_level integer,
    task_name varchar(500),
    task_code varchar(100),
    wbs_code varchar(100),
    status integer,
    plan_status integer,
    int_status_code varchar(20),
    app_status_code varchar(20),
    apr_req_code varchar(20),
    geno_key integer,
    doc_geno_key integer,
    part_geno_key integer,
    orgin_name_code varchar(50),
    doc_orgin_code integer,
    system_id integer,
    areacode_id integer,
    wf_team_id integer,
    checklist_id integer,
    task_char_group_id integer,
    key_task_id integer,
    doc_no varchar(200),
    sheet_no varchar(50),
    client_doc_no varchar(200),
    vendor_doc_no varchar(200),
    client_ref varchar(200),
    doc_type_code varchar(50),
    uom varchar(20),
    is_summary integer NOT NULL DEFAULT 0,
    is_documenttask integer NOT NULL DEFAULT 0,
    is_milestone integer NOT NULL DEFAULT 0,
    is_cust_sch integer NOT NULL DEFAULT 0,
    is_delayed integer NOT NULL DEFAULT 0,
    is_exportable integer,
    priority integer,
    progress_value_type integer,
    status_update_method integer,
    rev_req integer,
    rev_req_internal integer,
    contribution_towards integer,
    beta_distribution_type integer,
    percent_completed numeric(9,2),
    work_percent numeric(9,2),
    contribution_to_project numeric(18,4),
    cust_weightage numeric(18,4),
    weightage numeric(18,4),
    budgeted_cost numeric(18,2),
    budgeted_quantity numeric(18,4),
    earned_quantity numeric(18,4),
    as_built_quantity numeric(18,4),
    conversion_factor numeric(18,4),
    baseline_duration numeric(18,2),
    alpha_value numeric(18,4),
    beta_value numeric(18,4),
    beta_interval numeric(18,4),
    loading_type integer, week integer, month_end integer, distribution_date timestamp,
    early_percent numeric(9,2),
    late_percent numeric(9,2),
    pred_task_ids varchar(1000),
    remarks varchar(4000),
    plan_start_date timestamp,
    plan_finish_date timestamp,
    forecast_start_date timestamp,
    forecast_finish_date timestamp,
    forcast_date timestamp,
    act_start_date timestamp,
    act_finish_date timestamp,
    act_start_date_manual timestamp,
    act_finish_date_manual timestamp,
    baseline_start_date timestamp,
    baseline_finish_date timestamp,
    early_start_date timestamp,
    early_finish_date timestamp,
    late_start_date timestamp,
    late_finish_date timestamp,
    intr_start_date timestamp,
    intr_finish_date timestamp,
    constraint_start timestamp,
    constraint_finish timestamp,
    constraint_created_by varchar(100),
    meeting_date timestamp,
    recive_back_on timestamp,
    doc_created_on timestamp,
    approved_by varchar(100),
    approved_on timestamp,
    released_by varchar(100),
    released_on timestamp,
    closed_by varchar(100),
    closed_on timestamp,
    last_edited_by varchar(100),
    last_edited_on timestamp,
    ignore_child_summary_weightage integer,
    next_mand_date timestamp,
    auto_sch_option integer,
    no_of_days integer
);

CREATE TABLE wbs_details_deleted (
    act_finish_date timestamp,
    act_finish_date_manual timestamp,
    act_start_date timestamp,
    act_start_date_manual timestamp,
    alpha_value numeric(18,4),
    approved_by varchar(100),
    approved_on timestamp,
    app_status_code varchar(20),
    apr_req_code varchar(20),
    areacode_id integer,
    as_built_quantity numeric(18,4),
    auto_sch_option integer,
    baseline_duration numeric(18,2),
    baseline_finish_date timestamp,
    baseline_start_date timestamp,
    beta_distribution_type integer,
    beta_interval numeric(18,4),
    beta_value numeric(18,4),
    budgeted_cost numeric(18,2),
    budgeted_quantity numeric(18,4),
    checklist_id integer,
    client_doc_no varchar(200),
    client_ref varchar(200),
    closed_by varchar(100),
    closed_on timestamp,
    constraint_created_by varchar(100),
    constraint_finish timestamp,
    constraint_start timestamp,
    contribution_towards integer,
    contribution_to_project numeric(18,4),
    conversion_factor numeric(18,4),
    cust_weightage numeric(18,4),
    deleted_by citext,
    deleted_on timestamp,
    doc_created_on timestamp,
    doc_geno_key integer,
    doc_no varchar(200),
    doc_orgin_code integer,
    doc_type_code varchar(50),
    early_finish_date timestamp,
    early_percent numeric(9,2),
    early_start_date timestamp,
    earned_quantity numeric(18,4),
    forcast_date timestamp,
    forecast_finish_date timestamp,
    forecast_start_date timestamp,
    geno_key integer,
    ignore_child_summary_weightage integer,
    intr_finish_date timestamp,
    intr_start_date timestamp,
    int_status_code varchar(20),
    is_cust_sch integer,
    is_delayed integer,
    is_documenttask integer,
    is_exportable integer,
    is_milestone integer,
    is_summary integer,
    key_task_id integer,
    last_edited_by varchar(100),
    last_edited_on timestamp,
    late_finish_date timestamp,
    late_percent numeric(9,2),
    late_start_date timestamp,
    meeting_date timestamp,
    next_mand_date timestamp,
    no_of_days integer,
    orgin_name_code varchar(50),
    parent_id integer,
    part_geno_key integer,
    percent_completed numeric(9,2),
    plan_finish_date timestamp,
    plan_start_date timestamp,
    plan_status integer,
    pred_task_ids varchar(1000),
    priority integer,
    progress_value_type integer,
    recive_back_on timestamp,
    released_by varchar(100),
    released_on timestamp,
    remarks varchar(4000),
    rev_req integer,
    rev_req_internal integer,
    sheet_no varchar(50),
    slno integer,
    status integer,
    status_update_method integer,
    system_id integer,
    task_char_group_id integer,
    task_code varchar(100),
    task_id integer,
    task_level integer,
    task_name varchar(500),
    task_revno integer,
    uom varchar(20),
    vendor_doc_no varchar(200),
    wbs_code varchar(100),
    wbs_id integer,
    weightage numeric(18,4),
    wf_team_id integer,
    work_percent numeric(9,2)
);

CREATE TABLE wbs_details_mst (
    task_id integer PRIMARY KEY,
    apr_req_code varchar(200),
    checklist_id integer,
    contribution_to_project numeric(18,4),
    cust_weightage numeric(18,4),
    doc_geno_key integer,
    doc_orgin_code integer,
    geno_key integer,
    is_cust_sch integer,
    is_documenttask integer,
    is_milestone integer,
    is_summary integer,
    last_edited_by citext,
    last_edited_on timestamp,
    orgin_name_code varchar(200),
    parent_id integer,
    part_geno_key integer,
    priority integer,
    remarks varchar(4000),
    slno integer,
    task_char_group_id integer,
    task_code varchar(200),
    task_level integer,
    task_name varchar(500),
    wbs_id integer,
    wf_team_id integer
);

CREATE TABLE wbs_details_rev (
    budgeted_duration numeric(18,4),
    is_deleted integer DEFAULT 0,
    act_finish_date timestamp,
    act_finish_date_manual timestamp,
    act_start_date timestamp,
    act_start_date_manual timestamp,
    alpha_value numeric(18,4),
    approved_by varchar(100),
    approved_on timestamp,
    app_status_code varchar(20),
    apr_req_code varchar(20),
    areacode_id integer,
    as_built_quantity numeric(18,4),
    auto_sch_option integer,
    baseline_duration numeric(18,2),
    baseline_finish_date timestamp,
    baseline_start_date timestamp,
    beta_distribution_type integer,
    beta_interval numeric(18,4),
    beta_value numeric(18,4),
    budgeted_cost numeric(18,2),
    budgeted_quantity numeric(18,4),
    checklist_id integer,
    client_doc_no varchar(200),
    client_ref varchar(200),
    closed_by varchar(100),
    closed_on timestamp,
    constraint_created_by varchar(100),
    constraint_finish timestamp,
    constraint_start timestamp,
    contribution_towards integer,
    contribution_to_project numeric(18,4),
    conversion_factor numeric(18,4),
    cust_weightage numeric(18,4),
    doc_created_on timestamp,
    doc_geno_key integer,
    doc_no varchar(200),
    doc_orgin_code integer,
    doc_type_code varchar(50),
    early_finish_date timestamp,
    early_percent numeric(9,2),
    early_start_date timestamp,
    earned_quantity numeric(18,4),
    forcast_date timestamp,
    forecast_finish_date timestamp,
    forecast_start_date timestamp,
    geno_key integer,
    ignore_child_summary_weightage integer,
    intr_finish_date timestamp,
    intr_start_date timestamp,
    int_status_code varchar(20),
    is_cust_sch integer,
    is_delayed integer,
    is_documenttask integer,
    is_exportable integer,
    is_milestone integer,
    is_summary integer,
    key_task_id integer,
    last_edited_by varchar(100),
    last_edited_on timestamp,
    late_finish_date timestamp,
    late_percent numeric(9,2),
    late_start_date timestamp,
    meeting_date timestamp,
    next_mand_date timestamp,
    no_of_days integer,
    orgin_name_code varchar(50),
    parent_id integer,
    part_geno_key integer,
    percent_completed numeric(9,2),
    plan_finish_date timestamp,
    plan_start_date timestamp,
    plan_status integer,
    pred_task_ids varchar(1000),
    priority integer,
    progress_value_type integer,
    recive_back_on timestamp,
    released_by varchar(100),
    released_on timestamp,
    remarks varchar(4000),
    rev_req integer,
    rev_req_internal integer,
    sheet_no varchar(50),
    slno integer,
    status integer,
    status_update_method integer,
    system_id integer,
    task_char_group_id integer,
    task_code varchar(100),
    task_id integer,
    task_level integer,
    task_name varchar(500),
    task_revno integer,
    uom varchar(20),
    vendor_doc_no varchar(200),
    wbs_code varchar(100),
    wbs_id integer,
    wbs_revno integer,
    weightage numeric(18,4),
    wf_team_id integer,
    work_percent numeric(9,2)
);

CREATE TABLE wbs_header (
    wbs_id integer PRIMARY KEY,
    order_id integer,  -- NULL: a WBS of no project (WBSTools.Nucleus_CreateWBS leaves it unset)
    wbs_name varchar(500),
    wbs_revno integer NOT NULL DEFAULT 0,
    auto_sch_option integer,
    no_of_days integer,
    approved_by varchar(100),
    approved_on timestamp,
    revised_on timestamp,
    last_edited_by citext,
    last_edited_on timestamp,
    wbs_ref_no varchar(200),
    remarks varchar(4000),
    percent_completed numeric(18,4),
    is_archived integer,
    created_by citext,
    created_on timestamp,
    status integer DEFAULT 0  -- issue status of the WBS: 0 open, 1 baselined, 2 approved (frmWBSMain.ShowHeader)
);

CREATE TABLE wbs_header_mst (
    wbs_id integer PRIMARY KEY,
    last_edited_by citext,
    last_edited_on timestamp,
    order_type_id integer,
    srv_id integer,
    wbs_name varchar(500),
    wbs_ref_no varchar(200)
);

CREATE TABLE wbs_header_rev (
    approved_by citext,
    approved_on timestamp,
    auto_sch_option integer,
    created_by citext,
    created_on timestamp,
    is_archived integer,
    last_edited_by citext,
    last_edited_on timestamp,
    no_of_days integer,
    order_id integer,
    percent_completed numeric(18,4),
    remarks varchar(4000),
    revised_on timestamp,
    wbs_id integer,
    wbs_name varchar(500),
    wbs_ref_no varchar(200),
    wbs_revno integer
);

CREATE TABLE wbs_import_hdr (
    created_by citext,
    file_id integer,
    import_id integer,
    status integer,
    wbs_id integer
);

CREATE TABLE wbs_mail_events (
    event_description varchar(4000),
    mail_event integer,
    object_type integer
);

CREATE TABLE wbs_notification (
    after_event numeric(18,4),
    before_event numeric(18,4),
    budget_expedit numeric(18,4),
    group_code integer,
    hours_after_finish numeric(18,4),
    hours_after_start numeric(18,4),
    hours_before_finish numeric(18,4),
    hours_before_forecasted_finish numeric(18,4),
    hours_before_forecasted_start numeric(18,4),
    hours_before_start numeric(18,4),
    last_edited_by citext,
    last_edited_on timestamp,
    login_name citext,
    notification_event_type integer,
    notification_id integer,
    on_completion integer,
    on_delay integer,
    on_delay_event integer,
    on_event integer,
    on_start integer,
    rule_id integer,
    task_id integer
);

CREATE TABLE wbs_notification_contents (
    last_edited_by citext,
    last_edited_on timestamp,
    mail_event integer,
    mail_message varchar(4000),
    mail_subject varchar(4000),
    wbs_id integer
);

CREATE TABLE wbs_notification_geno (
    after_event numeric(18,4),
    before_event numeric(18,4),
    budget_expedit numeric(18,4),
    geno_key integer,
    group_code integer,
    hours_after_finish numeric(18,4),
    hours_after_start numeric(18,4),
    hours_before_finish numeric(18,4),
    hours_before_forecasted_finish numeric(18,4),
    hours_before_forecasted_start numeric(18,4),
    hours_before_start numeric(18,4),
    last_edited_by citext,
    last_edited_on timestamp,
    login_name citext,
    notification_event_type integer,
    notification_geno_id integer,
    on_completion integer,
    on_delay integer,
    on_delay_event integer,
    on_event integer,
    on_start integer
);

CREATE TABLE wbs_objects (
    last_edited_by citext,
    last_edited_on timestamp,
    link_type integer,
    object_id integer,
    object_type integer,
    percentage_progress numeric(18,4),
    progress_and_closure integer,
    task_id integer,
    task_rev_no integer,
    weightage numeric(18,4),
    work_percent numeric(18,4)
);

CREATE TABLE wbs_paste_options (
    area integer,
    correspondance integer,
    custom_prop integer,
    link_item integer,
    login_name citext,
    notes integer,
    no_of_copies integer,
    refer_item integer,
    resources integer,
    rule_of_credit integer,
    schedules integer,
    status integer,
    system integer,
    workflow integer
);

CREATE TABLE wbs_task_category_mstr (
    task_cat_id integer PRIMARY KEY,
    task_cat_desc varchar(4000)
);

CREATE TABLE wbs_task_cate_type_mstr (
    is_default integer,
    task_cat_id integer,
    task_type_id integer
);

CREATE TABLE wbs_task_distribution (
    cumulative_percentage numeric(18,4),
    percentage numeric(18,4),
    period_date timestamp,
    period_no integer,
    quantity numeric(18,4),
    task_id integer
);

CREATE TABLE wbs_task_log (
    description varchar(4000),
    login_name citext,
    log_time timestamp,
    task_id integer,
    task_revno integer
);

CREATE TABLE wbs_task_related_files (
    created_by citext,
    created_on timestamp,
    related_file_id integer,
    task_id integer,
    file_id integer,
    purpose_id integer,
    remarks varchar(2000),
    is_encrypted integer
);

CREATE TABLE wbs_task_resource_dur (
    duration numeric(18,4),
    group_code integer,
    last_edited_by citext,
    last_edited_on timestamp,
    login_name citext,
    task_id integer,
    task_revno integer
);

CREATE TABLE wbs_task_rules (
    actual_value numeric(18,4),
    act_finish_date timestamp,
    app_stat_code varchar(200),
    association_type integer,
    completion_percentage numeric(18,4),
    cust_planned_value numeric(18,4),
    document_attached integer,
    early_finish_date timestamp,
    earned_value numeric(18,4),
    forecast_finish_date timestamp,
    forecasted_value numeric(18,4),
    intr_stat_code varchar(200),
    last_edited_by citext,
    last_edited_on timestamp,
    late_finish_date timestamp,
    lcs_code varchar(200),
    link_type integer,
    parent_rule_id integer,
    plan_finish_date timestamp,
    remarks varchar(4000),
    rule_description varchar(4000),
    rule_id integer,
    rule_text varchar(4000),
    rule_text_internal varchar(4000),
    rule_type integer,
    schedule_code varchar(50),
    sl_no integer,
    stage_name varchar(200),
    task_id integer,
    task_rev_no integer,
    user_rev_no_value varchar(200),
    wf_stage_mode integer,
    wf_team_id integer
);

CREATE TABLE wbs_task_rules_dtl (
    attribute_id integer,
    attribute_value varchar(200),
    rule_id integer,
    task_id integer
);

CREATE TABLE wbs_task_rules_rev (
    actual_value numeric(18,4),
    act_finish_date timestamp,
    app_stat_code varchar(200),
    association_type integer,
    completion_percentage numeric(18,4),
    cust_planned_value numeric(18,4),
    document_attached integer,
    early_finish_date timestamp,
    earned_value numeric(18,4),
    forecast_finish_date timestamp,
    intr_stat_code varchar(200),
    last_edited_by citext,
    last_edited_on timestamp,
    late_finish_date timestamp,
    lcs_code varchar(200),
    link_type integer,
    parent_rule_id integer,
    plan_finish_date timestamp,
    remarks varchar(4000),
    rule_description varchar(4000),
    rule_id integer,
    rule_text varchar(4000),
    rule_text_internal varchar(4000),
    rule_type integer,
    schedule_code varchar(50),
    sl_no integer,
    stage_name varchar(200),
    task_id integer,
    task_rev_no integer,
    user_rev_no_value varchar(200),
    wf_stage_mode integer,
    wf_team_id integer
);

CREATE TABLE wbs_task_rule_set (
    last_edited_by citext,
    last_edited_on timestamp,
    rule_set_id integer,
    task_id integer,
    task_rev_no integer
);

CREATE TABLE wbs_task_type_doc_cate (
    doc_cate_code varchar(200),
    task_cat_id integer,
    task_type_id integer
);

CREATE TABLE wbs_task_type_mstr (
    task_type_id integer PRIMARY KEY,
    task_type_desc varchar(200)
);

CREATE TABLE wbs_task_users (
    last_edited_by citext,
    last_edited_on timestamp,
    login_name citext,
    task_id integer,
    task_revno integer
);

CREATE TABLE wbs_users (
    last_edited_by citext,
    last_edited_on timestamp,
    login_name citext,
    wbs_id integer,
    wbs_permission integer
);

CREATE TABLE wbs_wfstagedetails (
    app_stat_code varchar(200),
    completion_percentage numeric(18,4),
    comp_date timestamp,
    description varchar(4000),
    int_appr_status_code varchar(200),
    manual_plan_stage integer,
    ord_pln_sl_no integer,
    plan_comp_date timestamp,
    plan_date timestamp,
    plan_id integer,
    rule_id integer,
    rule_set_id integer,
    sl_no integer,
    stage_name varchar(200),
    status_code varchar(200),
    task_id integer,
    task_revno integer,
    user_rev_no varchar(50),
    wf_team_id integer
);

CREATE TABLE wbs_wf_plan_template_dtl (
    criteria_code varchar(50),
    criteria_type integer,
    rule_id integer,
    rule_set_id integer,
    sl_no integer,
    task_id integer,
    task_revno integer
);

CREATE TABLE wbs_wf_plan_template_dtl_rev (
    criteria_code varchar(50),
    criteria_type integer,
    rule_id integer,
    rule_set_id integer,
    sl_no integer,
    task_id integer,
    task_revno integer
);

CREATE TABLE wf_notification_queue (
    login_name citext,
    message varchar(4000),
    object_id integer,
    object_type varchar(10),
    sent_by citext,
    sent_on timestamp
);

CREATE TABLE wf_object_config_mail (
    destination_stage_id integer,
    mail_content varchar(4000),
    mail_subject varchar(4000),
    object_id integer,
    object_type integer,
    reminder_date timestamp,
    response integer,
    source_stage_id integer
);

CREATE TABLE wf_run (
    run_id integer PRIMARY KEY,
    guided_unguided integer,
    object_id integer,
    object_type varchar(10),
    routing_sub_id integer,
    started_by citext,
    started_on timestamp,
    status integer,
    wf_team_id integer
);

CREATE TABLE wf_run_routing_history (
    action_date timestamp,
    due_date timestamp,
    from_stage_id integer,
    guided_unguided integer,
    is_read integer,
    progress_and_closure integer,
    progress_mode integer,
    request integer,
    route_status integer,
    route_sub_type integer,
    routing_comments varchar(4000),
    routing_comments_id integer,
    routing_id integer,
    routing_sub_id integer,
    run_id integer,
    sent_by citext,
    sent_date timestamp,
    sent_to citext,
    sent_to_stage_id integer,
    sequence integer,
    status integer,
    user_percentage integer,
    usr_access integer
);

CREATE TABLE wf_run_stage_cc_res_list (
    login_name citext,
    run_id integer,
    stage_id integer
);

CREATE TABLE wf_run_stage_res_list (
    lock_sequence integer,
    login_name citext,
    plan_date timestamp,
    run_id integer,
    sequence integer,
    stage_id integer
);

CREATE TABLE wf_run_stage_status (
    approval_of_stage integer,
    is_external integer,
    is_held integer,
    routing_id integer,
    run_id integer,
    stage_id integer,
    stage_type integer,
    status integer
);

CREATE TABLE wf_stage_det (
    source_stage_id integer,
    stage_id integer,
    stage_type integer,
    wf_id integer
);

CREATE TABLE wf_team_mail_mapping_dtls (
    destination_stage_id integer,
    message varchar(4000),
    object_type integer,
    response integer,
    source_stage_id integer,
    subject varchar(4000),
    wf_team_id integer
);

CREATE TABLE wf_team_mst (
    wf_team_id integer PRIMARY KEY,
    bypass_first_stage_on_start integer,
    is_non_doc_task integer,
    wf_id integer,
    wf_team_name varchar(200)
);

CREATE TABLE wf_team_stage_det (
    accepted integer,
    approval_of_parallel_stages integer,
    is_cond integer,
    is_receipt integer,
    moreinfo integer,
    percentage numeric(18,4),
    rejected integer,
    sl_no integer,
    stage_id integer,
    stage_name varchar(200),
    stage_type integer,
    time_allot integer,
    wf_team_id integer
);

CREATE TABLE wf_team_stage_res_list (
    login_name citext,
    sequence integer,
    stage_id integer,
    wf_team_id integer
);

CREATE TABLE ws_user_default_views (
    login_name citext NOT NULL,
    file_id integer,
    is_wf_pane integer,
    type integer
);

------------------------------------------------------------------------------------------------------------------------
-- Views the code reads as tables
------------------------------------------------------------------------------------------------------------------------

-- The saved views of the task workspace (object type 0): those of the save-view window, whose sharing is IS_PUBLIC.
-- LOGIN_NAME is blank-padded: the workspace compares it with the name and a trailing blank.
CREATE VIEW ws_views AS
    SELECT file_id, accessibility AS is_public, created_by::text::bpchar AS login_name, object_type AS type, view_name, view_type
    FROM object_views WHERE object_type = 0;

-- A task with its WBS, project, structure (system) and area codes: the task side of the workflow inbox
-- (WBSTools.GetWorkFolwDetails joins it on TASK_ID, ORDER_ID, ORGIN_NAME_CODE, DOC_ORGIN_CODE, SYSTEM_CODE, APP_STATUS_CODE).
CREATE VIEW taskdetails_view AS
SELECT wd.task_id, wd.task_revno, wd.wbs_id, wh.wbs_name, wh.order_id, om.order_no, om.order_description,
       wd.task_name, wd.task_code, wd.slno, wd.parent_id, wd.status, wd.percent_completed, wd.priority,
       wd.geno_key, wd.doc_geno_key, wd.is_documenttask, wd.is_summary, wd.is_milestone,
       wd.doc_no, wd.client_doc_no, wd.vendor_doc_no, wd.orgin_name_code, wd.doc_orgin_code,
       wd.system_id, os.system_code, os.description AS system_description, wd.areacode_id, oa.area_code, oa.area_description,
       wd.app_status_code, wd.apr_req_code, wd.forecast_start_date, wd.forecast_finish_date,
       wd.act_start_date, wd.act_finish_date, wd.wf_team_id AS task_wf_team_id
FROM wbs_details wd
INNER JOIN wbs_header wh ON wh.wbs_id = wd.wbs_id
INNER JOIN order_master om ON om.order_id = wh.order_id
LEFT JOIN order_system os ON os.ord_sys_id = wd.system_id
LEFT JOIN order_area oa ON oa.ord_area_id = wd.areacode_id;

-- Everyone in the resource pool of a document level: named users and the members of the named groups
-- (WBSTools.TaskUsersAndRuleSets.cs: users not in the pool of GENO_KEY).
CREATE VIEW view_dp_level_doc_resource_pool AS
SELECT rp.geno_key, rp.login_name, rp.duration, CAST(NULL AS integer) AS group_code
FROM dp_level_doc_resource_pool rp
UNION
SELECT gp.geno_key, ug.login_name, gp.duration, gp.group_code
FROM dp_level_doc_grp_resource_pool gp
INNER JOIN users_in_group ug ON ug.group_code = gp.group_code;

------------------------------------------------------------------------------------------------------------------------
-- Procedures the code calls (Shared.Tools turns "EXEC name a, b" and "name a, b" into SELECT * FROM name(a, b))
------------------------------------------------------------------------------------------------------------------------

-- LEVEL_CODE of the ancestor at level p_level of a genealogy (the genealogy itself when it is at that level).
CREATE FUNCTION geno_level_code(p_geno_key integer, p_level integer) RETURNS varchar
    LANGUAGE sql STABLE AS $$
WITH RECURSIVE up AS (
    SELECT g.geno_key, g.parent_geno_key, g.level_number, g.level_code, 0 AS depth FROM genealogy g WHERE g.geno_key = p_geno_key
    UNION ALL
    SELECT g.geno_key, g.parent_geno_key, g.level_number, g.level_code, up.depth + 1
    FROM genealogy g INNER JOIN up ON g.geno_key = up.parent_geno_key
    WHERE up.depth < 50 AND up.parent_geno_key IS DISTINCT FROM up.geno_key
)
SELECT level_code FROM up WHERE level_number = p_level ORDER BY depth LIMIT 1 $$;

-- WBS_TASK_DETAILS wbs_id, 'task_id,task_id,..', login: every task below the given tasks (children, their
-- children and so on; not the given tasks themselves), with the columns of WBSFunctions' TREETEST query.
CREATE FUNCTION wbs_task_details(p_wbs_id integer, p_task_ids varchar, p_login_name varchar)
RETURNS TABLE (wbs_id integer, task_id integer, task_name varchar, slno integer, task_revno integer, parent_id integer,
               status integer, percent_completed numeric, is_summary integer, is_documenttask integer, geno_key integer,
               doc_geno_key integer, doc_no varchar, sheet_no varchar, client_doc_no varchar, vendor_doc_no varchar,
               doc_type_code varchar, doc_orgin_code integer, orgin_name_code varchar, areacode_id integer, system_id integer)
    LANGUAGE sql STABLE AS $$
WITH RECURSIVE tree AS (
    SELECT c.task_id FROM wbs_details c
    WHERE c.parent_id IN (SELECT CAST(NULLIF(trim(s), '') AS integer) FROM unnest(string_to_array(p_task_ids, ',')) AS s)
      AND (COALESCE(p_wbs_id, 0) <= 0 OR c.wbs_id = p_wbs_id)
    UNION
    SELECT c.task_id FROM wbs_details c INNER JOIN tree t ON c.parent_id = t.task_id
)
SELECT wd.wbs_id, wd.task_id, wd.task_name, wd.slno, wd.task_revno, wd.parent_id, wd.status, wd.percent_completed,
       wd.is_summary, wd.is_documenttask, wd.geno_key, wd.doc_geno_key, wd.doc_no, wd.sheet_no, wd.client_doc_no,
       wd.vendor_doc_no, wd.doc_type_code, wd.doc_orgin_code, wd.orgin_name_code, wd.areacode_id, wd.system_id
FROM wbs_details wd WHERE wd.task_id IN (SELECT tree.task_id FROM tree)
ORDER BY wd.slno $$;

-- GET_CUSTOM_CHAR_DETAILS geno_key, object_type, login: the custom characteristics of the classes linked to the
-- genealogy for the object type (CUSTOM_OBJ_TYPE_CLASS_LINK -> CUSTOM_CLASS_CHAR_MSTR -> CUSTOM_CHAR_MSTR), with the
-- field that holds each (CUSTOM_OBJECT_TYPE_CHAR_LINK). Obsolete ones are left out. DEFAULT_VALUE_INTERNAL is the
-- LOV id of the default value for list characteristics, else the default value itself.
CREATE FUNCTION get_custom_char_details(p_geno_key integer, p_object_type integer, p_login_name varchar)
RETURNS TABLE (char_id integer, char_name varchar, field_name varchar, is_mandatory integer, default_value varchar,
               default_value_internal varchar, data_type integer, lov_type integer, table_id integer, class_id integer)
    LANGUAGE sql STABLE AS $$
SELECT DISTINCT ON (ccm.char_id) ccm.char_id, ccm.char_name, cot.field_name,
       COALESCE(cccm.is_mandatory, ccm.is_mandatory, 0), ccm.default_value,
       COALESCE((SELECT CAST(l.lov_id AS varchar) FROM custom_lov_mstr l
                 WHERE l.char_id = ccm.char_id AND l.lov_value = ccm.default_value ORDER BY l.lov_id LIMIT 1), ccm.default_value),
       ccm.data_type, ccm.lov_type, ccm.table_id, cocl.class_id
FROM custom_obj_type_class_link cocl
INNER JOIN custom_class_char_mstr cccm ON cccm.class_id = cocl.class_id
INNER JOIN custom_char_mstr ccm ON ccm.char_id = cccm.char_id
INNER JOIN custom_object_type_char_link cot ON cot.char_id = ccm.char_id AND cot.object_type = cocl.obj_type
WHERE cocl.obj_type = p_object_type AND cocl.obj_type_id = p_geno_key AND COALESCE(cccm.is_obsolete, 0) = 0
ORDER BY ccm.char_id $$;

-- WBS_RULESET_PIVOT_VIEW wbs_id, login, task_security, field_list, join_text: one row per rule of credit of each task
-- of the WBS, with the task's genealogy level codes (a column per LEVEL_MASTER.LEVEL_FIELD_NAME of task and document
-- levels) and CAN_VIEW (0 when task security is on and the task names users other than the login). field_list
-- (",TABLE.COLUMN,...") and join_text (" LEFT JOIN ... ON ...WD.TASK_ID...") come from the caller: the custom
-- characteristic columns and their joins. The rows come back through a cursor, since their columns vary.
CREATE FUNCTION wbs_ruleset_pivot_view(p_wbs_id integer, p_login_name varchar, p_task_security integer,
                                       p_field_list varchar, p_join_text varchar)
RETURNS SETOF refcursor
    LANGUAGE plpgsql AS $$
DECLARE
    c refcursor := 'wbs_ruleset_pivot_view';
    s_levels text := '';
    r record;
BEGIN
    FOR r IN SELECT DISTINCT lm.object, lm.level_number, lower(lm.level_field_name) AS field
             FROM level_master lm
             WHERE lm.object IN (0, 1) AND lm.level_number >= 0 AND lm.level_field_name ~ '^[A-Za-z_][A-Za-z0-9_]*$'
             ORDER BY lm.object DESC, lm.level_number
    LOOP
        s_levels := s_levels || format(', geno_level_code(%s, %s) AS %s',
                                       CASE WHEN r.object = 1 THEN 'wd.geno_key' ELSE 'wd.doc_geno_key' END, r.level_number, r.field);
    END LOOP;
    OPEN c FOR EXECUTE
        'SELECT wd.wbs_id, wd.task_id, wd.task_revno, wd.slno, wd.task_name, wd.task_code, wd.status, wd.percent_completed, '
        || 'wtr.rule_id, wtr.sl_no, wtr.rule_type, wtr.rule_description, wtr.stage_name, wtr.completion_percentage, '
        || 'wtr.plan_finish_date, wtr.forecast_finish_date, wtr.act_finish_date, '
        || '(SELECT orsm.rule_set_name FROM wbs_task_rule_set wtrs INNER JOIN order_rule_set_mstr orsm ON orsm.rule_set_id = wtrs.rule_set_id '
        || ' WHERE wtrs.task_id = wd.task_id ORDER BY wtrs.task_rev_no DESC LIMIT 1) AS description_str, '
        || 'CASE WHEN COALESCE($2, 0) <> 1 OR upper($3) = ''ADMIN'' '
        || ' OR NOT EXISTS (SELECT 1 FROM wbs_task_users u WHERE u.task_id = wd.task_id) '
        || ' OR EXISTS (SELECT 1 FROM wbs_task_users u WHERE u.task_id = wd.task_id AND u.login_name = $3) '
        || ' OR EXISTS (SELECT 1 FROM wbs_task_resource_dur rd WHERE rd.task_id = wd.task_id AND rd.login_name = $3) '
        || 'THEN 1 ELSE 0 END AS can_view'
        || s_levels || COALESCE(p_field_list, '')
        || ' FROM wbs_details wd INNER JOIN wbs_task_rules wtr ON wtr.task_id = wd.task_id '
        || COALESCE(p_join_text, '')
        || ' WHERE wd.wbs_id = $1 ORDER BY wd.slno, wtr.sl_no'
        USING p_wbs_id, p_task_security, CAST(p_login_name AS citext);
    RETURN NEXT c;
END $$;
