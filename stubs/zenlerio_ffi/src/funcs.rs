//! Top-level functions whose rule follows from their callers: the app lock PIN, security
//! phrases, locations and their precision, links, and the core's own release notes.

use crate::ffi::*;
use crate::wire::{encode, Writer};

pub const PIN_LENGTH: u32 = 6;
/// Wrong PINs after which a lock with wipe on asks to erase the data.
pub const WIPE_ATTEMPTS: u32 = 10;
pub const MIN_PASSPHRASE: u32 = 12;
pub const RECOMMENDED_PASSPHRASE: u32 = 20;

/// A PIN is all digits, of the set length, and not one digit repeated or a straight run.
pub fn pin_allowed(pin: &str) -> bool {
    let digits: Vec<i32> = pin.chars().filter_map(|c| c.to_digit(10).map(|d| d as i32)).collect();
    if digits.len() != PIN_LENGTH as usize || pin.chars().count() != digits.len() {
        return false;
    }
    let steps: Vec<i32> = digits.windows(2).map(|w| w[1] - w[0]).collect();
    !(steps.iter().all(|s| *s == 0) || steps.iter().all(|s| *s == 1) || steps.iter().all(|s| *s == -1))
}

/// PassphraseStrength tags: 1 too short, 2 no symbol, 3 weak (too many repeats), 4 fair, 5 strong.
pub fn passphrase_strength(phrase: &str) -> i32 {
    let chars: Vec<char> = phrase.chars().collect();
    if (chars.len() as u32) < MIN_PASSPHRASE {
        return 1;
    }
    if !chars.iter().any(|c| !c.is_alphanumeric() && !c.is_whitespace()) {
        return 2;
    }
    let mut distinct = chars.clone();
    distinct.sort();
    distinct.dedup();
    if distinct.len() * 3 < chars.len() {
        return 3;
    }
    if (chars.len() as u32) < RECOMMENDED_PASSPHRASE { 4 } else { 5 }
}

/// Rounds a point to the precision of the area: exact keeps it, a neighbourhood is about 500 m,
/// a city about 5 km (tags 1, 2, 3 of LocationArea).
pub fn blur(lat: f64, lon: f64, area: i32) -> (f64, f64) {
    let step = match area {
        2 => 0.005,
        3 => 0.05,
        _ => return (lat, lon),
    };
    ((lat / step).round() * step, (lon / step).round() * step)
}

/// How far off a blurred point may be, in metres.
pub fn area_radius(area: i32) -> Option<f64> {
    match area {
        2 => Some(500.0),
        3 => Some(5000.0),
        _ => None,
    }
}

/// A place as a geo URI, with how far off it may be.
pub fn geo_uri(lat: f64, lon: f64, accuracy: Option<f64>) -> String {
    match accuracy {
        Some(a) => format!("geo:{lat:.6},{lon:.6};u={a:.0}"),
        None => format!("geo:{lat:.6},{lon:.6}"),
    }
}

/// LiveLength tags: 15 minutes, an hour, eight hours.
pub fn live_length_ms(length: i32) -> u64 {
    match length {
        1 => 15 * 60_000,
        3 => 8 * 3_600_000,
        _ => 3_600_000,
    }
}

fn distance_m(a: (f64, f64), b: (f64, f64)) -> f64 {
    let (la1, la2) = (a.0.to_radians(), b.0.to_radians());
    let (dla, dlo) = ((b.0 - a.0).to_radians(), (b.1 - a.1).to_radians());
    let h = (dla / 2.0).sin().powi(2) + la1.cos() * la2.cos() * (dlo / 2.0).sin().powi(2);
    2.0 * 6_371_000.0 * h.sqrt().asin()
}

fn read_geo(r: &mut crate::wire::Reader) -> (f64, f64, Option<f64>) {
    (r.f64(), r.f64(), r.opt(|r| r.f64()))
}

fn write_geo(w: &mut Writer, (lat, lon, accuracy): (f64, f64, Option<f64>)) {
    w.f64(lat);
    w.f64(lon);
    w.opt(accuracy, |w, a| w.f64(a));
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_app_lock_pin_length(_status: &mut RustCallStatus) -> u32 {
    PIN_LENGTH
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_app_lock_pin_allowed(pin: RustBuffer, _status: &mut RustCallStatus) -> i8 {
    pin_allowed(&text(pin)) as i8
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_app_lock_wipe_attempts(_status: &mut RustCallStatus) -> u32 {
    WIPE_ATTEMPTS
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_min_passphrase_chars(_status: &mut RustCallStatus) -> u32 {
    MIN_PASSPHRASE
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_recommended_passphrase_chars(_status: &mut RustCallStatus) -> u32 {
    RECOMMENDED_PASSPHRASE
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_passphrase_strength(phrase: RustBuffer, _status: &mut RustCallStatus) -> RustBuffer {
    let strength = passphrase_strength(&text(phrase));
    encode(|w| w.i32(strength))
}

/// "geo:lat,lon" with an optional ";u=accuracy"; anything else is no place.
#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_parse_geo_uri(uri: RustBuffer, _status: &mut RustCallStatus) -> RustBuffer {
    let uri = text(uri);
    let parsed = (|| {
        let rest = uri.trim().strip_prefix("geo:")?;
        let mut parts = rest.split(';');
        let mut coordinates = parts.next()?.split(',');
        let lat: f64 = coordinates.next()?.trim().parse().ok()?;
        let lon: f64 = coordinates.next()?.trim().parse().ok()?;
        if !(-90.0..=90.0).contains(&lat) || !(-180.0..=180.0).contains(&lon) {
            return None;
        }
        let accuracy = parts.find_map(|p| p.strip_prefix("u=")).and_then(|u| u.parse::<f64>().ok());
        Some((lat, lon, accuracy))
    })();
    encode(|w| w.opt(parsed, write_geo))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_blur_location(location: RustBuffer, area: RustBuffer, _status: &mut RustCallStatus) -> RustBuffer {
    let (lat, lon, accuracy) = read_geo(&mut reader(location));
    let area = reader(area).i32();
    let (lat, lon) = blur(lat, lon, area);
    encode(|w| write_geo(w, (lat, lon, area_radius(area).or(accuracy))))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_live_length_ms(length: RustBuffer, _status: &mut RustCallStatus) -> u64 {
    live_length_ms(reader(length).i32())
}

/// A fix goes out when it is the first, when it moved further than the area's precision, or when
/// a minute passed; and never faster than every five seconds for each room sharing.
#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_should_send_live_location(last: RustBuffer, fix: RustBuffer, area: RustBuffer, rooms: u32, _status: &mut RustCallStatus) -> i8 {
    let read_fix = |r: &mut crate::wire::Reader| {
        let geo = read_geo(r);
        let _speed = r.opt(|r| r.f64());
        (geo, r.u64())
    };
    let last = reader(last).opt(read_fix);
    let (geo, at) = read_fix(&mut reader(fix));
    let area = reader(area).i32();
    if rooms == 0 {
        return 0;
    }
    let Some((previous, previous_at)) = last else { return 1 };
    let elapsed = at.saturating_sub(previous_at);
    if elapsed < 5_000 * rooms as u64 {
        return 0;
    }
    let threshold = match area { 2 => 100.0, 3 => 1000.0, _ => 10.0 };
    (distance_m((previous.0, previous.1), (geo.0, geo.1)) >= threshold || elapsed >= 60_000) as i8
}

/// The host of a link, and whether to warn: its label names another host than the one it opens,
/// or the address holds a user name, a numeric host, or lookalike (non-ASCII or punycode) letters.
#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_check_link(label: RustBuffer, url: RustBuffer, _status: &mut RustCallStatus) -> RustBuffer {
    let (label, url) = (text(label), text(url).trim().to_string());
    // The host after any user name, without its port, and whether a user name was there.
    let host_in = |s: &str| -> Option<(String, bool)> {
        let rest = s.split_once("://").map(|(scheme, rest)| (scheme == "http" || scheme == "https").then_some(rest)).unwrap_or(Some(s))?;
        let authority = rest.split(['/', '?', '#']).next()?;
        let (user, authority) = authority.rsplit_once('@').map_or((false, authority), |(_, host)| (true, host));
        let host = match authority.strip_prefix('[') {
            Some(v6) => v6.split(']').next()?,
            None => authority.split(':').next()?,
        }.to_lowercase();
        ((host.contains('.') || host.contains(':')) && !host.contains(char::is_whitespace)).then_some((host, user))
    };
    let checked = (|| {
        if !(url.starts_with("http://") || url.starts_with("https://")) {
            return None;
        }
        let (host, user) = host_in(&url)?;
        let label_host = host_in(label.trim()).map(|(named, _)| named);
        let unusual = user || host.parse::<std::net::IpAddr>().is_ok() || !host.is_ascii() || host.split('.').any(|l| l.starts_with("xn--"));
        let warn = unusual || match &label_host {
            Some(named) => named != &host && !host.ends_with(&format!(".{named}")),
            None => false,
        };
        Some((url.clone(), host, label_host, warn))
    })();
    encode(|w| w.opt(checked, |w, (url, host, label_host, warn)| {
        w.string(&url);
        w.string(&host);
        w.opt_string(label_host.as_deref());
        w.bool(warn);
    }))
}

/// The stand-in's own release notes, up to the given build.
#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_changelog(lang: RustBuffer, up_to: u32, _status: &mut RustCallStatus) -> RustBuffer {
    let czech = text(lang) == "cs";
    let notes: Vec<(&str, u32, &str)> = vec![(env!("CARGO_PKG_VERSION"), 1,
        if czech { "Náhradní jádro pro vývoj a testy." } else { "A stand-in core for development and tests." })];
    let shown: Vec<&(&str, u32, &str)> = notes.iter().filter(|n| n.1 <= up_to).collect();
    encode(|w| w.seq(shown.into_iter(), |w, (version, code, line)| {
        w.string(version);
        w.u32(*code);
        w.string("stand-in");
        w.string("");
        w.strings(&[line.to_string()]);
        w.strings(&[]);
    }))
}
