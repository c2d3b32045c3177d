-- Stand-in for the hospital's HIS database (a host system): one sample in-patient table in
-- PostgreSQL, read by the HIS download job over ODBC (driver "PostgreSQL Unicode").
-- Run by stubs/his/start.sh as the owner of database "his"; every run resets the sample rows.
DROP TABLE IF EXISTS his_patient;
CREATE TABLE his_patient (
    pat_id      varchar(20) PRIMARY KEY,  -- 住院号
    pat_name    varchar(20) NOT NULL,     -- 姓名
    sex         varchar(4),               -- 性别
    birth_date  date,                     -- 出生日期 (年龄 is worked out from it)
    care_level  varchar(4),               -- 护理级别 0 特级 .. 3 三级
    bed_no      varchar(10),              -- 床位号
    admit_time  timestamp,                -- 入院时间
    doctor      varchar(20),              -- 医生
    nurse       varchar(20),              -- 护士
    fee_type    varchar(20),              -- 费别
    diet        varchar(20),              -- 饮食
    diagnosis   varchar(60),              -- 诊断
    allergy     varchar(60),              -- 过敏
    ward        varchar(10)               -- 科室/病区代码
);
INSERT INTO his_patient VALUES
 ('ZY001', '张三', '男', '1958-03-02', '1', '1',  '2026-12-01 09:30', '李医生', '王护士', '医保', '普食', '高血压', '青霉素', 'NK1'),
 ('ZY002', '李梅', '女', '1990-07-15', '2', '02', '2026-12-05 14:00', '赵医生', '王护士', '自费', '流食', '肺炎',   '',       'NK1'),
 ('ZY003', '王五', '男', '1975-11-20', '3', '05', '2026-12-06 10:00', '钱医生', '孙护士', '医保', '普食', '骨折',   '',       'WK2');
