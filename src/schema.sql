-- Database of the WiFi scanner (WFSsettings.mdb), run statement by statement (split at each semicolon, so none
-- appears elsewhere) by Program.prepareDataFolder when the file is missing. Dates are DateTime.Now.ToString() text
-- compared by the JETDATE collation of the Jet stand-in, while rssi, channel and channel_band are numbers.
-- test_scan_info keeps its column order: ImportSession reads it by index.
create table test_info (
    ID integer primary key autoincrement,
    label text,
    created_date text collate JETDATE,
    timeinterval integer
);

create table test_scan_info (
    id integer primary key autoincrement,
    test_id text,
    ssid text,
    bssid text,
    rssi integer,
    encryption text,
    channel integer,
    speed integer,
    authentication text,
    network_type text,
    ibss text,
    radio text,
    channel_width text,
    last_seen text collate JETDATE,
    channel_offset text,
    number_of_streams text,
    maxdatarates text,
    sgi20 text,
    sgi40 text,
    wps text,
    gce text,
    pce text,
    iedata text,
    created_date text collate JETDATE,
    channel_band double,
    CC text,
    connected bit,
    oui text,
    devicename text,
    clients integer,
    protectionMode text,
    channelUtilization text,
    r80211r text
);

create index test_scan_info_test on test_scan_info (test_id, bssid);

create table speed_test_servers (
    ID integer primary key autoincrement,
    ip_address text,
    server_name text,
    update_time integer
);

create table usersettings (
    ID integer primary key autoincrement,
    property text,
    property_value text
);

insert into usersettings (property, property_value) values
    ('property_fontSize', '8'),
    ('property_showhidden', 'True'),
    ('property_showbest', 'False'),
    ('property_showSignal', 'False'),
    ('property_repeatSpeedTest', 'False'),
    ('property_repeatInterval', '0'),
    ('property_runSpeedTestAutomatically', 'False'),
    ('property_customServer', ''),
    ('property_showAvgDownloadLine', 'False'),
    ('property_showAvgUploadLine', 'False'),
    ('column_vendorOui', 'True'),
    ('column_wps', 'True'),
    ('column_channel', 'True'),
    ('column_channelBand', 'True'),
    ('column_channel_width', 'True'),
    ('column_phy_mode', 'True'),
    ('column_signal', 'True'),
    ('column_security', 'True'),
    ('column_ad_hoc', 'True'),
    ('column_streams', 'True'),
    ('column_max_rates', 'True'),
    ('column_country_code', 'True'),
    ('column_lastseen', 'True'),
    ('column_clients', 'True'),
    ('column_join', 'True'),
    ('column_protectionMode', 'True'),
    ('column_tag', 'True'),
    ('column_signalToNoiceRatio', 'True'),
    ('column_channelUtilization', 'True'),
    ('column_r80211r', 'True'),
    ('column_apName', 'True'),
    ('column_noise', 'True'),
    ('column_deviceName', 'True'),
    ('column_speedResult', 'True'),
    ('column_latestDownSpeed', 'True'),
    ('column_latestUploadSpeed', 'True'),
    ('column_maxDownSpeed', 'True'),
    ('column_maxUploadSpeed', 'True'),
    ('column_avgDownSpeed', 'True'),
    ('column_avgUploadSpeed', 'True'),
    ('column_minDownSpeed', 'True'),
    ('column_minUploadSpeed', 'True');
