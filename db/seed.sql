-- The plainest data a start needs (loaded after schema.sql by db/start.sh): users and groups, configuration and
-- counters, the task field layout, the level tree, a workflow team, one project with its WBS, tasks, resources,
-- rules of credit and a document.

------------------------------------------------------------------------------------------------------------------------
-- Counters and configuration
------------------------------------------------------------------------------------------------------------------------

INSERT INTO sys_counters (next_menu_id, next_wbs_customise_tabs_id) VALUES (1, 1);
-- each counter holds the next free id: above the ids of the rows below. New documents (next_doc_id) take ids from 1001,
-- apart from the tasks' ids: a workflow run's OBJECT_ID is read as a document's where a task's documents are counted
INSERT INTO wbs_counters (next_export_template_id, next_wbs_id, next_task_id, next_rule_id, next_related_file_id, next_routing_id,
                          next_run_id, next_corr_id, next_view_id, next_notification_id, next_file_id, next_doc_id, next_idoc_id,
                          next_chkl_trn_id, next_trans_id)
VALUES (1, 2, 6, 4, 1, 1, 1, 1, 1, 1, 2, 1001, 2, 1, 1);

INSERT INTO sys_config (list_of_recent_wbs, recentlist_size, decimal_for_percentag_values, task_security, server_id)
VALUES (5, 5, 2, 0, 1);
INSERT INTO config_wbs (allow_start_wf_without_scheduling, set_bud_as_weightage) VALUES (1, 0);
INSERT INTO config_doc (show_ref_doc_latest_ver) VALUES (1);
INSERT INTO config_order (auto_gen_wbs) VALUES (0);

------------------------------------------------------------------------------------------------------------------------
-- Users, groups and rights
------------------------------------------------------------------------------------------------------------------------

INSERT INTO calendar_master (calendar_id, calendar_name, day_start_time, day_end_time) VALUES (1, 'Standard 5-day week', '08:00', '17:00');

-- The user the program signs in as (App.config LoginName), and two colleagues
INSERT INTO user_mstr (login_name, user_name, userdisabled, auto_refresh_ws, wbs_loading_time, deny_ext_mail, assigned_doc_checkout_mode,
                       calendar_id, origin_code, email)
VALUES ('admin', 'Administrator', 0, 0, 0, 0, 0, 1, 'ENG', 'admin@example.com'),
       ('planner', 'Paula Planner', 0, 0, 0, 0, 0, 1, 'ENG', 'planner@example.com'),
       ('engineer', 'Erik Engineer', 0, 0, 0, 0, 0, 1, 'ENG', 'engineer@example.com');

INSERT INTO user_group_mstr (group_code, group_desc, calendar_id) VALUES (1, 'Administrators', 1), (2, 'Engineering', 1);
INSERT INTO users_in_group (login_name, group_code, is_primary)
VALUES ('admin', 1, 1), ('planner', 2, 1), ('engineer', 2, 1);

-- Class rights (OBJECT_TYPE -1 = every object kind): administrators hold every right; engineering may view,
-- modify, create, delete, comment, print, export, check in, add files, send workflows, complete and write on WBS.
INSERT INTO security_group_rights (group_code, object_type, rights)
VALUES (1, -1, -1), (2, -1, 1 + 2 + 4 + 8 + 16 + 32 + 128 + 16384 + 32768 + 65536 + 268435456 + 536870912 + 1073741824);

INSERT INTO message_setting (login_name, wbs_date_validate) VALUES ('admin', NULL);

------------------------------------------------------------------------------------------------------------------------
-- Lookups shown in the task and document windows
------------------------------------------------------------------------------------------------------------------------

INSERT INTO doc_org_mstr (id, code, descr) VALUES (0, 'C', 'Customer'), (1, 'V', 'Vendor'), (2, 'I', 'Other unit'), (3, 'O', 'Discipline');
INSERT INTO customer_mstr (customer_code, name) VALUES ('MUNI', 'Riverside Municipal Water');
INSERT INTO vendor_hdr_mst (vendor_code, vendor_name, city, phone) VALUES ('HYDRO', 'Hydro Pumps Ltd', 'Leeds', '+44 113 000 0000');
INSERT INTO othunit_hdr_mstr (other_unit_code, other_unit_name) VALUES ('SITE', 'Site office');
INSERT INTO discipline_mstr (displn_code, displn_name) VALUES ('ENG', 'Engineering'), ('MEC', 'Mechanical'), ('CIV', 'Civil');
INSERT INTO origin (origin, origin_code, origin_name)
VALUES (0, 'MUNI', 'Riverside Municipal Water'), (1, 'HYDRO', 'Hydro Pumps Ltd'), (2, 'SITE', 'Site office'),
       (3, 'ENG', 'Engineering'), (3, 'MEC', 'Mechanical'), (3, 'CIV', 'Civil');
INSERT INTO doc_apr_req_codes_mstr (apr_req_code, apr_req_desc) VALUES ('A', 'For approval'), ('I', 'For information');
INSERT INTO approv_stat_mstr (app_stat_code, description) VALUES ('1', 'Approved'), ('2', 'Approved with comments'), ('3', 'Rejected');
INSERT INTO doc_size_mstr (sht_size, sht_desc) VALUES (1, 'A4'), (2, 'A3'), (3, 'A1');
INSERT INTO uom_mstr (uom, uom_code) VALUES ('Each', 'EA'), ('Hour', 'HR'), ('Metre', 'M');
INSERT INTO association_purpose (purpose_id, assoc_purpose) VALUES (1, 'Reference'), (2, 'Markup');
INSERT INTO transmittal_type_mstr (trans_type_id, trans_code) VALUES (1, 'TRN');
INSERT INTO rev_series_hdr_mst (rev_series_id, descr) VALUES (1, 'Numeric 0, 1, 2');
INSERT INTO rev_series_dtl_mstr (rev_series_id, internal_rev_no, external_rev_no) VALUES (1, '0', '0'), (1, '1', '1'), (1, '2', '2');
INSERT INTO order_type_mstr (order_type_id, order_type_desc) VALUES (1, 'Design and build');
INSERT INTO wbs_task_category_mstr (task_cat_id, task_cat_desc) VALUES (1, 'Engineering'), (2, 'Construction');
INSERT INTO wbs_task_type_mstr (task_type_id, task_type_desc) VALUES (1, 'Deliverable'), (2, 'Activity');
INSERT INTO wbs_task_cate_type_mstr (task_cat_id, task_type_id, is_default) VALUES (1, 1, 1), (2, 2, 1);
INSERT INTO project_position (position_code, position_name) VALUES ('PM', 'Project manager'), ('ENG', 'Engineer');

------------------------------------------------------------------------------------------------------------------------
-- Task field layout (CUSTOMIZE_OBJECT 5 = the task window) and its views
------------------------------------------------------------------------------------------------------------------------

INSERT INTO object_geno_group (group_id, group_description) VALUES (1, 'General'), (2, 'Schedule'), (3, 'Document'), (4, 'Progress and cost'), (5, 'Structure');

INSERT INTO object_field_mstr (customize_object, field_name, field_description, group_id, is_mandatory, default_display)
VALUES (5, 'TASK_NAME', 'Task name', 1, 1, 1),
       (5, 'TASK_CODE', 'Task code', 1, 0, 1),
       (5, 'WBS_CODE', 'WBS code', 1, 0, 1),
       (5, 'TASK_GENEALOGY_STRING', 'Task genealogy', 1, 1, 1),
       (5, 'STATUS', 'Status', 1, 0, 1),
       (5, 'PRIORITY', 'Priority', 1, 0, 1),
       (5, 'IS_MILESTONE', 'Milestone', 1, 0, 1),
       (5, 'IS_CUST_SCH', 'Customer schedule', 1, 0, 0),
       (5, 'IS_DOCUMENTTASK', 'Document task', 1, 0, 1),
       (5, 'PLAN_START_DATE', 'Planned start', 2, 0, 1),
       (5, 'PLAN_FINISH_DATE', 'Planned finish', 2, 0, 1),
       (5, 'FORECAST_START_DATE', 'Forecast start', 2, 0, 1),
       (5, 'FORECAST_FINISH_DATE', 'Forecast finish', 2, 0, 1),
       (5, 'ACT_START_DATE', 'Actual start', 2, 0, 1),
       (5, 'ACT_FINISH_DATE', 'Actual finish', 2, 0, 1),
       (5, 'DOC_GENEALOGY_STRING', 'Document genealogy', 3, 0, 1),
       (5, 'DOC_NO', 'Document number', 3, 0, 1),
       (5, 'SHEET_NO', 'Sheet number', 3, 0, 0),
       (5, 'CLIENT_DOC_NO', 'Client document number', 3, 0, 0),
       (5, 'VENDOR_DOC_NO', 'Vendor document number', 3, 0, 0),
       (5, 'DOC_ORG_DESC', 'Document origin', 3, 0, 1),
       (5, 'ORIGIN_NAME', 'Originator', 3, 0, 1),
       (5, 'APR_REQ_DESC', 'Approval requirement', 3, 0, 1),
       (5, 'PERCENT_COMPLETED', 'Percent completed', 4, 0, 1),
       (5, 'CONTRIBUTION_TO_PROJECT', 'Budgeted hours', 4, 0, 1),
       (5, 'CUST_WEIGHTAGE', 'Weightage', 4, 0, 0),
       (5, 'BUDGETED_COST', 'Budgeted cost', 4, 0, 0),
       (5, 'BUDGETED_QUANTITY', 'Budgeted quantity', 4, 0, 0),
       (5, 'UOM', 'Unit of measure', 4, 0, 0),
       (5, 'GROUP_CODE', 'System', 5, 0, 1),
       (5, 'AREA_CODE', 'Area', 5, 0, 1),
       (5, 'PART_GENEALOGY_STRING', 'Part genealogy', 5, 0, 0),
       (5, 'CHECK_LIST_DESC', 'Checklist', 5, 0, 0);

-- The details page of an existing task (CUSTOMIZE_OBJECT 4, frmTaskDetails outside Add mode) shows the same fields
INSERT INTO object_field_mstr (customize_object, field_name, field_description, group_id, is_mandatory, default_display)
SELECT 4, field_name, field_description, group_id, is_mandatory, default_display FROM object_field_mstr WHERE customize_object = 5;
-- and its revision, which a revise in that page raises (frmTaskDetails.ReviseTask reads the new revision back from it)
INSERT INTO object_field_mstr (customize_object, field_name, field_description, group_id, is_mandatory, default_display)
VALUES (4, 'TASK_REVNO', 'Revision', 1, 0, 1);

INSERT INTO object_geno_views (view_id, view_name, is_basic, customize_view) VALUES (1, 'Task-Default', 1, 1);

------------------------------------------------------------------------------------------------------------------------
-- Level tree: genealogies of tasks (OBJECT 1), documents (OBJECT 0) and parts (OBJECT 2). LEVEL_NUMBER -1 is the
-- root; GENEALOGY_STRING joins the level codes from the root with '-->'. LEVEL_FIELD_NAME names the grid column
-- LEVEL_<object>_<level> that holds the code of a level.
------------------------------------------------------------------------------------------------------------------------

INSERT INTO level_master (object, level_number, level_name, level_field_name)
VALUES (1, 0, 'Discipline', 'LEVEL_1_0'), (1, 1, 'Work type', 'LEVEL_1_1'),
       (0, 0, 'Document area', 'LEVEL_0_0'), (0, 1, 'Document type', 'LEVEL_0_1'),
       (2, 0, 'Part group', 'LEVEL_2_0');

INSERT INTO genealogy (geno_key, parent_geno_key, object, level_number, level_code, level_description, genealogy_string)
VALUES (1, NULL, 1, -1, 'WBS', 'Tasks', 'WBS'),
       (2, 1, 1, 0, 'ENG', 'Engineering', 'WBS-->ENG'),
       (3, 1, 1, 0, 'CON', 'Construction', 'WBS-->CON'),
       (4, 2, 1, 1, 'DES', 'Design', 'WBS-->ENG-->DES'),
       (5, 2, 1, 1, 'PRC', 'Procurement support', 'WBS-->ENG-->PRC'),
       (6, 3, 1, 1, 'INS', 'Installation', 'WBS-->CON-->INS'),
       (10, NULL, 0, -1, 'DOC', 'Documents', 'DOC'),
       (11, 10, 0, 0, 'ENG', 'Engineering documents', 'DOC-->ENG'),
       (12, 11, 0, 1, 'CAL', 'Calculation', 'DOC-->ENG-->CAL'),
       (13, 11, 0, 1, 'DS', 'Datasheet', 'DOC-->ENG-->DS'),
       (20, NULL, 2, -1, 'PART', 'Parts', 'PART'),
       (21, 20, 2, 0, 'PUMP', 'Pumps', 'PART-->PUMP');

------------------------------------------------------------------------------------------------------------------------
-- Workflow teams 2 and 3 (team 1 stands for the unguided workflow in the program): a review in three stages, team 2
-- for documents and document tasks, team 3 for tasks without documents (IS_NON_DOC_TASK 1)
------------------------------------------------------------------------------------------------------------------------

INSERT INTO wf_team_mst (wf_team_id, wf_team_name, wf_id, bypass_first_stage_on_start, is_non_doc_task)
VALUES (2, 'Engineering review', 1, 0, 0), (3, 'Task review', 1, 0, 1);
INSERT INTO wf_stage_det (wf_id, stage_id) VALUES (1, 1), (1, 2), (1, 3);
INSERT INTO wf_team_stage_det (wf_team_id, stage_id, stage_name, stage_type, sl_no, time_allot, percentage, is_cond, is_receipt,
                               accepted, rejected, moreinfo, approval_of_parallel_stages)
VALUES (2, 1, 'Prepare', 0, 1, 5, 40, 0, 0, 2, 1, 1, 0),
       (2, 2, 'Check', 0, 2, 2, 80, 0, 0, 3, 1, 1, 0),
       (2, 3, 'Approve', 0, 3, 1, 100, 0, 0, 0, 2, 2, 0),
       (3, 1, 'Prepare', 0, 1, 5, 40, 0, 0, 2, 1, 1, 0),
       (3, 2, 'Check', 0, 2, 2, 80, 0, 0, 3, 1, 1, 0),
       (3, 3, 'Approve', 0, 3, 1, 100, 0, 0, 0, 2, 2, 0);
INSERT INTO wf_team_stage_res_list (wf_team_id, stage_id, login_name, sequence)
VALUES (2, 1, 'engineer', 1), (2, 2, 'planner', 1), (2, 3, 'admin', 1),
       (3, 1, 'engineer', 1), (3, 2, 'planner', 1), (3, 3, 'admin', 1);

-- What each level brings to its tasks and documents
INSERT INTO dp_level_task (geno_key, work_flow_team_id, def_doc_geno_key, doc_no_req_sche, is_default, is_document_task)
VALUES (4, 2, 12, 1, 1, 1), (5, 2, 13, 0, 0, 0), (6, NULL, NULL, 0, 0, 0);
INSERT INTO dp_level_doc (geno_key, work_flow_team_id, doc_origin_code, revision_series_id, apr_req_code, can_change_num_logic,
                          doc_num_tmpl_id, geno_corres, corres_reply_geno, doc_description_equals_task_name, sheet_size_id, add_as_released)
VALUES (12, 2, 3, 1, 'A', 1, NULL, NULL, NULL, 1, 1, 0), (13, 2, 1, 1, 'I', 1, NULL, NULL, NULL, 1, 1, 0);
INSERT INTO dp_level_doc_resource_pool (geno_key, login_name, duration) VALUES (12, 'engineer', 16);
INSERT INTO dp_level_doc_grp_resource_pool (geno_key, group_code, duration) VALUES (13, 2, 8);

INSERT INTO part_group_mstr (group_code, group_desc, part_geno_key) VALUES ('PS-01', 'Pumping system', 21);

-- A checklist tasks can take (Task Details, CHECK_LIST_DESC)
INSERT INTO chkl_mstr (chkl_id, descr) VALUES (1, 'Pump installation checks');
INSERT INTO chkl_mstr_dtl (chkl_id, sl_no, check_point) VALUES (1, 1, 'Foundation bolts torqued'), (1, 2, 'Shaft alignment checked');

------------------------------------------------------------------------------------------------------------------------
-- One project with its WBS
------------------------------------------------------------------------------------------------------------------------

INSERT INTO order_master (order_id, order_no, order_description, start_date, end_date, project_manager, decimal_precision,
                          customer, pm_designation, order_type_id, doc_rev_series_id, act_dur_based_on, aging_days, project_enquiry,
                          is_package_based_progress)
VALUES (1, 'P-1001', 'Pump station upgrade', '2025-01-06', '2025-12-19', 'Administrator', 2,
        'Riverside Municipal Water', 'Project manager', 1, 1, 0, 5, 0, 0);

INSERT INTO order_resources (order_id, login_name, position_code, edit_wbs, budgeted_duration)
VALUES (1, 'admin', 'PM', 1, 200), (1, 'planner', 'PM', 1, 400), (1, 'engineer', 'ENG', 0, 800);
INSERT INTO order_res_group (order_id, login_name, user_group_id, budgeted_duration) VALUES (1, 'engineer', 2, 800);
INSERT INTO order_system (ord_sys_id, order_id, system_id, system_code, description, part_id, qty, uom, si_no, wf_team_id, filter_task_res_system)
VALUES (1, 1, 1, 'PS-01', 'Pumping system', NULL, 2, 'EA', '1', 2, 0);
INSERT INTO order_area (ord_area_id, order_id, area_code, area_description, wf_team_id, filter_task_res_area)
VALUES (1, 1, 'PH', 'Pump house', 2, 0), (2, 1, 'YD', 'Yard', NULL, 0);

-- The project's document numbering template (WBS window, Generate numbers): {PROJ_NO}-DOC-0001 (PROJ_NO: the project number the callers map), ...
INSERT INTO num_template (tmpl_id, next_no, no_length, order_id, pattern, tmpl_desc) VALUES (1, 1, 4, 1, '{PROJ_NO}-DOC-{SEQ}', 'Project documents');

-- Rules of credit: how a task earns its progress
INSERT INTO order_rule_set_mstr (rule_set_id, order_id, rule_set_name, rule_set_type, progress_value_type)
VALUES (1, 1, 'Document rules', 0, 0);
INSERT INTO order_rule (rule_id, rule_set_id, sl_no, rule_description, completion_percentage_rule, completion_cust_percentage_rule, rule_text)
VALUES (1, 1, 1, 'Issued for review', 40, 40, 'IFR'), (2, 1, 2, 'Issued for approval', 80, 80, 'IFA'), (3, 1, 3, 'Approved', 100, 100, 'AFC');

INSERT INTO wbs_header (wbs_id, order_id, wbs_name, wbs_revno, auto_sch_option, no_of_days, wbs_ref_no, percent_completed,
                        last_edited_by, last_edited_on)
VALUES (1, 1, 'Pump station upgrade', 0, 0, 0, 'P-1001', 18, 'admin', '2025-01-06');
INSERT INTO wbs_users (wbs_id, login_name, wbs_permission) VALUES (1, 'admin', 1), (1, 'planner', 1), (1, 'engineer', 0);

-- A few tasks: two summaries with their work
INSERT INTO wbs_details (task_id, wbs_id, task_revno, parent_id, slno, task_level, task_name, task_code, status, is_summary,
                         priority, percent_completed, contribution_to_project, plan_start_date, plan_finish_date,
                         forecast_start_date, forecast_finish_date, last_edited_by, last_edited_on,
                         wbs_code, geno_key, doc_geno_key, wf_team_id, is_documenttask, doc_no, doc_orgin_code, orgin_name_code,
                         apr_req_code, system_id, areacode_id, plan_status, progress_value_type, status_update_method, act_start_date)
VALUES
    (1, 1, 0, 0, 1, 0, 'Engineering',            'ENG',     1, 1, 2,  25, 40, '2025-01-06', '2025-04-30', '2025-01-06', '2025-04-30', 'admin', '2025-01-06',
     '1', 2, NULL, NULL, 0, NULL, NULL, NULL, NULL, NULL, NULL, 1, 0, 0, '2025-01-06'),
    (2, 1, 0, 1, 2, 1, 'Hydraulic calculations', 'ENG-010', 2, 0, 2,  60, 20, '2025-01-06', '2025-02-28', '2025-01-06', '2025-02-28', 'admin', '2025-01-06',
     '1.1', 4, 12, 2, 1, 'P1001-ENG-CAL-0001', 3, 'ENG', 'A', 1, 1, 1, 0, 0, '2025-01-06'),
    (3, 1, 0, 1, 3, 1, 'Pump selection',         'ENG-020', 1, 0, 2,   0, 20, '2025-03-03', '2025-04-30', '2025-03-03', '2025-04-30', 'admin', '2025-01-06',
     '1.2', 5, NULL, NULL, 0, NULL, NULL, NULL, NULL, 1, 1, 1, 0, 0, NULL),
    (4, 1, 0, 0, 4, 0, 'Construction',           'CON',     1, 1, 2,   0, 60, '2025-05-05', '2025-12-19', '2025-05-05', '2025-12-19', 'admin', '2025-01-06',
     '2', 3, NULL, NULL, 0, NULL, NULL, NULL, NULL, NULL, NULL, 1, 0, 0, NULL),
    (5, 1, 0, 4, 5, 1, 'Install pumps',          'CON-010', 1, 0, 1,   0, 60, '2025-05-05', '2025-12-19', '2025-05-05', '2025-12-19', 'admin', '2025-01-06',
     '2.1', 6, NULL, NULL, 0, NULL, NULL, NULL, NULL, 1, 1, 1, 0, 0, NULL);

INSERT INTO task_relationship (task_id, pre_task_id, type, lag) VALUES (3, 2, 0, 0), (5, 3, 0, 5);

-- Resources: who works on which task, and for how many hours
INSERT INTO wbs_task_resource_dur (task_id, task_revno, login_name, group_code, duration, last_edited_by, last_edited_on)
VALUES (2, 0, 'engineer', 2, 16, 'admin', '2025-01-06'), (3, 0, 'engineer', 2, 20, 'admin', '2025-01-06'),
       (5, 0, 'planner', 2, 60, 'admin', '2025-01-06');
INSERT INTO wbs_task_users (task_id, task_revno, login_name, last_edited_by, last_edited_on)
VALUES (2, 0, 'engineer', 'admin', '2025-01-06'), (3, 0, 'engineer', 'admin', '2025-01-06'), (5, 0, 'planner', 'admin', '2025-01-06');

-- The document task earns its progress by the project's document rules (task rules keep the project rule ids)
INSERT INTO wbs_task_rule_set (task_id, task_rev_no, rule_set_id) VALUES (2, 0, 1);
INSERT INTO wbs_task_rules (rule_id, task_id, task_rev_no, parent_rule_id, sl_no, rule_description, rule_type, completion_percentage,
                            plan_finish_date, forecast_finish_date, act_finish_date, stage_name, wf_team_id, link_type, rule_text)
VALUES (1, 2, 0, -1, 1, 'Issued for review', 0, 40, '2025-01-31', '2025-01-31', '2025-01-30', 'Prepare', 2, 0, 'IFR'),
       (2, 2, 0, -1, 2, 'Issued for approval', 0, 80, '2025-02-14', '2025-02-20', NULL, 'Check', 2, 0, 'IFA'),
       (3, 2, 0, -1, 3, 'Approved', 0, 100, '2025-02-28', '2025-02-28', NULL, 'Approve', 2, 0, 'AFC');

-- The calculation of the document task, linked as its main document (OBJECT_TYPE 0 document, LINK_TYPE 0 link)
INSERT INTO file_index (file_id, original_f_name, file_type, doc_type, created_by, created_on)
VALUES (1, 'P1001-ENG-CAL-0001.pdf', 1, 'PDF', 'engineer', '2025-01-20');
INSERT INTO doc_info (idoc_id, file_id, latest_file_id, doc_no, sheet_no, doc_description, geno_key, order_id, version_no, int_rev_no,
                      rev_no_value, rev_series_id, doc_status, no_of_sheets, sheet_size, apr_req_code, created_by, created_on,
                      last_edited_by, last_edited_on)
VALUES (1, 1, 1, 'P1001-ENG-CAL-0001', '1', 'Hydraulic calculations', 12, 1, 0, 0, '0', 1, 0, 1, 1, 'A', 'engineer', '2025-01-20',
        'engineer', '2025-01-20');
INSERT INTO wbs_objects (task_id, task_rev_no, object_id, object_type, link_type, weightage, percentage_progress, last_edited_by, last_edited_on)
VALUES (2, 0, 1, 0, 0, 100, 60, 'admin', '2025-01-20');

-- Export template columns offered for tasks (OBJECT_TYPE 1)
INSERT INTO export_template_default_column (object_type, field_name, field_desc, sl_no, is_rule_custom, is_mandatory)
VALUES (1, 'TASK_NAME', 'Task name', 1, 0, 1), (1, 'TASK_CODE', 'Task code', 2, 0, 0), (1, 'WBS_CODE', 'WBS code', 3, 0, 0),
       (1, 'PLAN_START_DATE', 'Planned start', 4, 0, 0), (1, 'PLAN_FINISH_DATE', 'Planned finish', 5, 0, 0),
       (1, 'PERCENT_COMPLETED', 'Percent completed', 6, 0, 0), (1, 'CONTRIBUTION_TO_PROJECT', 'Budgeted hours', 7, 0, 0);

------------------------------------------------------------------------------------------------------------------------
-- A WBS master (template) for the project type
------------------------------------------------------------------------------------------------------------------------

INSERT INTO wbs_header_mst (wbs_id, order_type_id, wbs_name, wbs_ref_no, srv_id, last_edited_by, last_edited_on)
VALUES (1, 1, 'Standard pump station', 'STD-PS', 1, 'admin', '2025-01-06');
INSERT INTO wbs_details_mst (task_id, wbs_id, parent_id, slno, task_level, task_name, task_code, is_summary, geno_key, doc_geno_key,
                             is_documenttask, wf_team_id, priority, contribution_to_project, last_edited_by, last_edited_on)
VALUES (1, 1, 0, 1, 0, 'Engineering', 'ENG', 1, 2, NULL, 0, NULL, 2, 40, 'admin', '2025-01-06'),
       (2, 1, 1, 2, 1, 'Hydraulic calculations', 'ENG-010', 0, 4, 12, 1, 2, 2, 20, 'admin', '2025-01-06'),
       (3, 1, 0, 3, 0, 'Construction', 'CON', 1, 3, NULL, 0, NULL, 2, 60, 'admin', '2025-01-06');

------------------------------------------------------------------------------------------------------------------------
-- A workflow run waiting on admin (the task workspace): the document task went through Prepare (engineer) and
-- Check (planner) and now waits for Approve (admin)
------------------------------------------------------------------------------------------------------------------------

INSERT INTO wf_run (run_id, object_type, object_id, wf_team_id, guided_unguided, status, started_by, started_on, routing_sub_id)
VALUES (1, 'TSK', 2, 2, 0, 0, 'admin', '2025-01-20', 1);
INSERT INTO wf_run_stage_status (routing_id, run_id, stage_id, stage_type, status, is_held, is_external, approval_of_stage)
VALUES (1, 1, 1, 0, 1, 0, 0, 0), (2, 1, 2, 0, 1, 0, 0, 0), (3, 1, 3, 0, 0, 0, 0, 0);
INSERT INTO wf_run_routing_history (routing_id, routing_sub_id, run_id, guided_unguided, sent_by, sent_date, from_stage_id, sent_to_stage_id,
                                    sent_to, routing_comments, due_date, sequence, status, route_status, is_read, route_sub_type,
                                    progress_mode, action_date)
VALUES (1, 1, 1, 0, 'admin', '2025-01-20', 0, 1, 'engineer', 'Please prepare', '2025-01-27', 1, 1, 1, 1, 2, 1, '2025-01-30'),
       (2, 1, 1, 0, 'engineer', '2025-01-30', 1, 2, 'planner', 'Issued for review', '2025-02-03', 1, 1, 1, 1, 2, 1, '2025-02-14'),
       (3, 1, 1, 0, 'planner', '2025-02-14', 2, 3, 'admin', 'Checked, please approve', '2025-02-17', 1, 0, 0, 0, 2, 1, NULL);
UPDATE wbs_counters SET next_run_id = 2, next_routing_id = 4;

-- Mail events whose notification texts a WBS can configure (frmNotificationMailConfig): OBJECT_TYPE 1 tasks, 44 rules
INSERT INTO wbs_mail_events (object_type, mail_event, event_description)
VALUES (1, 1, 'Task scheduling'), (1, 2, 'Task start'), (1, 3, 'Task completion'), (1, 4, 'Task delay'),
       (1, 5, 'Before schedule start'), (1, 6, 'Before schedule finish'), (1, 7, 'After actual start'), (1, 8, 'After actual finish'),
       (44, 9, 'Rule completion'), (44, 10, 'Rule delay');

-- Hours booked on the document task (TSHT_TIME_LOGS), read against its budget by the budget-utilisation alert
INSERT INTO tsht_time_logs (login_name, task_id, order_id, log_date, duration, remarks, created_on)
VALUES ('engineer', 2, 1, '2025-01-24', 12, 'Pump head and NPSH calculations', '2025-01-24');

-- A personal folder of admin (FOLDER_TYPE NULL: it takes objects of any kind)
INSERT INTO personal_folder (folder_id, folder_name, login_name, folder_type) VALUES (1, 'Pump station', 'admin', NULL);
